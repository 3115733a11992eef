/*
 * The constructor maps a stored type and LCID onto the two lists, and the getters map the chosen
 * rows back to the same kinds of values. The type rows line up one for one with the types array.
 * The language rows are built from the languages field, which the constructor may extend.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Chooses how a sort property is read: as text, a number or a date (the Prop Type values that
    /// OrgChartSort.GetValue tells apart), and the language (LCID) its numbers and dates are written in.
    /// </summary>
    public class OrgChartSortPropTypeForm : Form
    {
        private static readonly int[] types = { (int)Visio.VisCellVals.visPropTypeString, (int)Visio.VisCellVals.visPropTypeNumber, (int)Visio.VisCellVals.visPropTypeDate };
        private readonly List<int> languages = new List<int> { 1033, 2057, 1031, 1036, 3082, 1040, 1043, 1041 };

        private Label TypeLabel;
        private Label LanguageLabel;
        private ComboBox TypeComboBox;
        private ComboBox LanguageComboBox;
        private Button OKButton;
        private Button CancelButton1;

        public OrgChartSortPropTypeForm(int type, int language)
        {
            InitializeComponent();
            // A type not in the types array falls back to the first row, String, because IndexOf
            // then gives -1.
            TypeComboBox.SelectedIndex = Math.Max(0, Array.IndexOf(types, type));
            // A language of 0 means none was set, so the user's own culture is offered.
            if (language == 0) language = CultureInfo.CurrentCulture.LCID;
            // An LCID outside the list is put first so that it can still be shown and returned.
            // Because languages is an instance field, the insert affects only this form.
            if (!languages.Contains(language)) languages.Insert(0, language);
            foreach (int lcid in languages)
            {
                // GetCultureInfo throws CultureNotFoundException for an LCID it does not know.
                LanguageComboBox.Items.Add(CultureInfo.GetCultureInfo(lcid).DisplayName + " (" + lcid + ")");
            }
            LanguageComboBox.SelectedIndex = languages.IndexOf(language);
        }

        public int GetPropertyType()
        {
            return types[TypeComboBox.SelectedIndex];
        }

        public int GetPropertyLanguage()
        {
            return languages[LanguageComboBox.SelectedIndex];
        }

        private void InitializeComponent()
        {
            this.TypeLabel = new Label();
            this.LanguageLabel = new Label();
            this.TypeComboBox = new ComboBox();
            this.LanguageComboBox = new ComboBox();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // TypeLabel, LanguageLabel
            this.TypeLabel.Location = new Point(12, 15);
            this.TypeLabel.Name = "TypeLabel";
            this.TypeLabel.Size = new Size(70, 20);
            this.TypeLabel.Text = "Type:";
            this.LanguageLabel.Location = new Point(12, 45);
            this.LanguageLabel.Name = "LanguageLabel";
            this.LanguageLabel.Size = new Size(70, 20);
            this.LanguageLabel.Text = "Language:";

            // TypeComboBox
            this.TypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.TypeComboBox.Items.AddRange(new object[] { "String", "Number", "Date" });
            this.TypeComboBox.Location = new Point(85, 12);
            this.TypeComboBox.Name = "TypeComboBox";
            this.TypeComboBox.Size = new Size(200, 21);
            this.TypeComboBox.TabIndex = 0;

            // LanguageComboBox
            this.LanguageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LanguageComboBox.Location = new Point(85, 42);
            this.LanguageComboBox.Name = "LanguageComboBox";
            this.LanguageComboBox.Size = new Size(200, 21);
            this.LanguageComboBox.TabIndex = 1;

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(129, 78);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "Ok";

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(210, 78);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 3;
            this.CancelButton1.Text = "Cancel";

            // OrgChartSortPropTypeForm
            this.ClientSize = new Size(297, 113);
            this.Controls.AddRange(new Control[] { this.TypeLabel, this.LanguageLabel, this.TypeComboBox, this.LanguageComboBox,
                this.OKButton, this.CancelButton1 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "OrgChartSortPropTypeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sort property type";
            this.ResumeLayout(false);
        }
    }
}
