/*
 * Shows a dialog for sorting an org chart by up to two shape properties, with options for
 * descending order, recursion and relayout, and keeps every choice in the registry under
 * "OrgChart". The constructor records the selected shape and loads the property list. It appends
 * an empty entry, restores both combo boxes and checkboxes from saved values, and then sets
 * whether OK is enabled. On OK the choices are saved and DoSort runs all changes inside one Visio
 * undo scope, then restores the original selection. The Type buttons let the user change a
 * property's type and language for one sort slot and store that choice for later sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    public partial class OrgChartSortForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Both combo boxes list these entries in the same order, so a combo's SelectedIndex is
        /// also the index into this list; the last entry is the empty placeholder.
        /// </summary>
        private List<OrgChartProp> props;
        Visio::Window window;
        int? selectedItemId;

        public OrgChartSortForm(Visio::Window window)
        {
            this.window = window;

            Visio::Shape shape = window.Selection.PrimaryItem;

            // Captured before the dialog runs so DoSort can reselect this shape afterwards; null
            // means nothing was selected.
            this.selectedItemId = shape == null ? (int?)null : shape.ID;

            InitializeComponent();

            // The list must be loaded and the placeholder appended before InitPropComboBox runs,
            // because default indexes are counted against the final list.
            props = OrgChartSort.GetSortProperties(window);

            // Add a dummy item so a sort property can be left unused
            props.Add(new OrgChartProp()
            {
                NameU = string.Empty,
                Label = " - ",
                SortKey = string.Empty,
                Type = (int)Visio::VisCellVals.visPropTypeString
            });

            // Set initial properties.

            InitPropComboBox(this.comboBoxProps1, "OrgChartSortProperty1", 0);
            // The second key defaults to props.Count - 1, the placeholder, so only one key is used
            // unless the user picks another; if GetSortProperties returns nothing, index 0 for the
            // first key is the placeholder as well.
            InitPropComboBox(this.comboBoxProps2, "OrgChartSortProperty2", props.Count - 1);

            checkBoxDescending.Checked = ELRITRA_Registry.GetELRITRARegistryBool("OrgChart", "OrgChartSortDescending", false);
            checkBoxRecurse.Checked = ELRITRA_Registry.GetELRITRARegistryBool("OrgChart", "OrgChartSortRecurse", false);
            checkBoxRelayout.Checked = ELRITRA_Registry.GetELRITRARegistryBool("OrgChart", "OrgChartSortRelayout", false);

            UpdateButtons();
        }

        private void InitPropComboBox(System.Windows.Forms.ComboBox cb, string regKey, int defaultIndex)
        {
            // Items are the labels in props order, which keeps combo indexes aligned with props.
            cb.Items.AddRange(props.Select(p => p.Label).ToArray());

            string defaultSortProperty = ELRITRA_Registry.GetELRITRARegistry("OrgChart", regKey, string.Empty);

            if (!string.IsNullOrEmpty(defaultSortProperty))
            {
                // If there was a default set, try to find it in the list of props
                int defaultSortIndex = props.FindIndex(p => p.NameU == defaultSortProperty);

                // A saved name that no longer matches any property falls back to defaultIndex; a
                // saved empty name, which is what the placeholder stores, takes the else branch
                // below with the same result.
                if (defaultSortIndex >= 0)
                {
                    cb.SelectedIndex = defaultSortIndex;

                    // Normally the properties are not user custom properties and we use the hardcoded
                    // type of the property for sorting.  If the user property has been explicitly configured
                    // to be used as an alt sort key then we'll use whatever type they configured.
                    OrgChartProp p = props[cb.SelectedIndex];

                    // The key combines the slot and the property, e.g. slot key
                    // "OrgChartSortProperty1" and NameU "X" give "OrgChartSortProperty1_X_Type";
                    // the value is parsed with int.Parse, so it must be integer text.
                    string propType = ELRITRA_Registry.GetELRITRARegistry("OrgChart", regKey + "_" + p.NameU + "_Type", string.Empty);

                    if (!string.IsNullOrEmpty(propType))
                        p.Type = int.Parse(propType);

                    string propLanguage = ELRITRA_Registry.GetELRITRARegistry("OrgChart", regKey + "_" + p.NameU + "_Language", string.Empty);

                    if (!string.IsNullOrEmpty(propLanguage))
                        p.Language = int.Parse(propLanguage);
                }
                else
                {
                    cb.SelectedIndex = defaultIndex;
                }
            }
            else
            {
                // Otherwise just select the first item in the list
                cb.SelectedIndex = defaultIndex;
            }
        }

        void DoSort()
        {
            var app = window.Application;

            // Every change made by the sort falls inside this scope; ending it with true keeps the
            // changes as one undoable step, and ending it with false in the catch discards them.
            int undoScope = app.BeginUndoScope("Sort OrgChart");

            try
            {
                OrgChartProp prop1 = props[comboBoxProps1.SelectedIndex];
                OrgChartProp prop2 = props[comboBoxProps2.SelectedIndex];

                Dictionary<int, OrgChartSort.ShapeInfo> shapeInfoSet = OrgChartSort.GetShapeInfoSet(window, prop1, prop2);

                int? itemId = selectedItemId;

                // With no shape selected when the dialog opened, FindPrimaryItem picks the start
                // shape from the set; if it also returns null, nothing is sorted but the scope
                // still ends normally.
                if (!itemId.HasValue)
                    itemId = OrgChartSort.FindPrimaryItem(shapeInfoSet);

                bool descending = checkBoxDescending.Checked;
                bool recurse = checkBoxRecurse.Checked;
                bool relayout = checkBoxRelayout.Checked;

                if (itemId.HasValue)
                {
                    OrgChartSort.SortChildren(shapeInfoSet);
                    OrgChartSort.Sort(window, itemId.Value, prop1, prop2, descending, recurse, shapeInfoSet);

                    if (relayout)
                        OrgChartSort.Relayout(app);
                }

                app.EndUndoScope(undoScope, true);
            }
            catch (System.Exception err)
            {
                app.EndUndoScope(undoScope, false);
                System.Windows.Forms.MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Make sure the item that was originally selected gets selected again since diagram is complete
            if (selectedItemId.HasValue)
            {
                // Runs whether the sort succeeded or failed; the shape is looked up by ID on the
                // active page.
                Visio::Shape itemToSelect = app.ActivePage.Shapes.get_ItemFromID(selectedItemId.Value);
                window.Select(itemToSelect, (short)(Visio::VisSelectArgs.visDeselectAll | Visio::VisSelectArgs.visSelect));
            }
            else
                window.DeselectAll();
        }

        void SaveComboBoxDefault(System.Windows.Forms.ComboBox cb, string regKey)
        {
            int index = cb.SelectedIndex;

            // An index of -1 means no selection, and nothing is written in that case.
            if (index >= 0)
            {
                // Choosing the placeholder stores an empty string, which InitPropComboBox treats
                // as "no saved choice".
                ELRITRA_Registry.SetELRITRARegistry("OrgChart", regKey, props[index].NameU);
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Store some values in the registry for next time so we start off where we last left.
            SaveComboBoxDefault(this.comboBoxProps1, "OrgChartSortProperty1");
            SaveComboBoxDefault(this.comboBoxProps2, "OrgChartSortProperty2");

            ELRITRA_Registry.SetELRITRARegistryBool("OrgChart", "OrgChartSortDescending", checkBoxDescending.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("OrgChart", "OrgChartSortRecurse", checkBoxRecurse.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("OrgChart", "OrgChartSortRelayout", checkBoxRelayout.Checked);

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, this);

            // DoSort runs synchronously, so the button stays disabled and relabeled until it
            // returns; the designer gives this button DialogResult.OK, so the dialog then closes.
            this.buttonOk.Enabled = false;
            this.buttonOk.Text = "Sorting...";

            this.DoSort();
        }

        void UpdateButtons()
        {
            // Enable the button if at least one prop is selected (and it isn't the dummy property).

            OrgChartProp prop1 = (comboBoxProps1.SelectedIndex >= 0 ? props[comboBoxProps1.SelectedIndex] : null);
            OrgChartProp prop2 = (comboBoxProps2.SelectedIndex >= 0 ? props[comboBoxProps2.SelectedIndex] : null);

            // Example: first key on the placeholder and second on a real property keeps OK
            // enabled; both on the placeholder disables it.
            buttonOk.Enabled = (prop1 != null && !string.IsNullOrEmpty(prop1.NameU))
                || (prop2 != null && !string.IsNullOrEmpty(prop2.NameU));
        }

        private void comboBoxProps1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void comboBoxProps2_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Changes the shared OrgChartProp only when the type dialog returns OK. The values are
        /// saved under this slot's key, so the same property chosen in the other slot reads its own
        /// saved values next time.
        /// </summary>
        private void EditProp(OrgChartProp prop, string regKey)
        {
            // Configure the alt sort key type if it's a user prop
            OrgChartSortPropTypeForm frm = new OrgChartSortPropTypeForm(prop.Type, prop.Language);

            if (frm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                prop.Type = frm.GetPropertyType();
                ELRITRA_Registry.SetELRITRARegistry("OrgChart", regKey + "_" + prop.NameU + "_Type", prop.Type.ToString());

                prop.Language = frm.GetPropertyLanguage();
                ELRITRA_Registry.SetELRITRARegistry("OrgChart", regKey + "_" + prop.NameU + "_Language", prop.Language.ToString());
            }
        }

        private void buttonPropType1_Click(object sender, EventArgs e)
        {
            this.EditProp(this.props[this.comboBoxProps1.SelectedIndex], "OrgChartSortProperty1");
        }

        private void buttonPropType2_Click(object sender, EventArgs e)
        {
            this.EditProp(this.props[this.comboBoxProps2.SelectedIndex], "OrgChartSortProperty2");
        }
    }
}
