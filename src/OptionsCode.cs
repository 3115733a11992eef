/*
 * Shows the options dialog for a ribbon control. Each setting is read from the ELRITRA registry
 * area with a default, loaded into the form, and written back only when the user confirms with OK.
 * Flags are stored as the text "True" or "False", and the stencil MRU count is stored as number
 * text. All reads happen before ShowDialog, so the form opens showing the saved state.
 */
using Microsoft.Office.Core;
using System;
using System.Windows.Forms;

namespace ELRITRA
{
    class Options
	{
		public static void DoOptions(IRibbonControl control)
		{
			OptionsForm optionsForm = new OptionsForm();

			// Check the Registry
			string regValue = ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False");
			// Only the exact text "True" ticks the box; a missing value defaults to "False", and
			// any other text, such as "true", leaves it clear.
			if (regValue == "True")
			{
				optionsForm.TickCopyPastePopupCheckBox(true);
			}
			else
			{
				optionsForm.TickCopyPastePopupCheckBox(false);
			}

			// Check the Registry
			regValue = ELRITRA_Registry.GetELRITRARegistry("Misc", "DeleteSectionWhenDeletingAllRows", "False");
			if (regValue == "True")
			{
				optionsForm.TickDeleteSectionWhenDeletingAllRows(true);
			}
			else
			{
				optionsForm.TickDeleteSectionWhenDeletingAllRows(false);
			}

			regValue = ELRITRA_Registry.GetELRITRARegistry("StencilMRU", "StencilMRUenabled", "True");
			// The test is reversed for these settings: the option is on unless the stored text is
			// exactly "False", so missing or unexpected values turn it on.
			if (regValue == "False")
			{
				optionsForm.TickEnableStencilMRUCheckBox(false);
			}
			else
			{
				optionsForm.TickEnableStencilMRUCheckBox(true);
			}

			regValue = ELRITRA_Registry.GetELRITRARegistry("StencilMRU", "StencilMRUhideMissing", "True");
			if (regValue == "False")
			{
				optionsForm.UnsetStencilMRUhideMissing();
			}
			else
			{
				optionsForm.SetStencilMRUhideMissing();
			}

			// Without a valid license the count is fixed at 3 and its control is disabled.
			if (Globals.ThisAddIn.LicenseInfo.IsValid)
			{
				// don't allow 0 as MRU count - minimum is 3, maximum is 50
				string retStr = ELRITRA_Registry.GetELRITRARegistry("StencilMRU", "StencilMRUMaxCount", "3");
				// Convert.ToDecimal rejects an empty string, so an empty stored value falls back
				// to the minimum.
				if (retStr == "")
				{
					retStr = "3";
				}
				decimal retVal = Convert.ToDecimal(retStr);
				// Clamps to the range 3 to 50; for example, a stored "1" shows 3 and "75" shows
				// 50.
				if (retVal < 3)
				{
					retVal = 3;
				}
				if (retVal > 50)
				{
					retVal = 50;
				}
				optionsForm.SetStencilMRUUpDown(retVal);
			}
			else
			{
				optionsForm.SetStencilMRUUpDown(3);
				optionsForm.EnableStencilMRUUpDown(false);
			}

			// Cancelling or closing the dialog skips every write and leaves the registry
			// unchanged.
			if (optionsForm.ShowDialog() == DialogResult.OK)
			{
				// Save the Registry
				if (optionsForm.GetCopyPastePopupCheckBox())
				{
					ELRITRA_Registry.SetELRITRARegistry("Misc", "CopyPastePopup", "True");
				}
				else
				{
					ELRITRA_Registry.SetELRITRARegistry("Misc", "CopyPastePopup", "False");
				}
				// Save the Registry
				if (optionsForm.GetDeleteSectionWhenDeletingAllRows())
				{
					ELRITRA_Registry.SetELRITRARegistry("Misc", "DeleteSectionWhenDeletingAllRows", "True");
				}
				else
				{
					ELRITRA_Registry.SetELRITRARegistry("Misc", "DeleteSectionWhenDeletingAllRows", "False");
				}

				if (optionsForm.GetStencilMRUCheckBox())
				{
					ELRITRA_Registry.SetELRITRARegistry("StencilMRU", "StencilMRUenabled", "True");
				}
				else
				{
					ELRITRA_Registry.SetELRITRARegistry("StencilMRU", "StencilMRUenabled", "False");
				}
				if (optionsForm.GetStencilMRUhideMissing())
				{
					ELRITRA_Registry.SetELRITRARegistry("StencilMRU", "StencilMRUhideMissing", "True");
				}
				else
				{
					ELRITRA_Registry.SetELRITRARegistry("StencilMRU", "StencilMRUhideMissing", "False");
				}
				var MRURetVal = optionsForm.GetStencilMRUUpDown();
				// Stored as the value's ToString text, which the read path above parses back with
				// Convert.ToDecimal.
				ELRITRA_Registry.SetELRITRARegistry("StencilMRU", "StencilMRUMaxCount", MRURetVal.ToString());
			}
			// A form shown with ShowDialog is not disposed when it closes.
			optionsForm.Dispose();
		}
	}
	/// <summary>
	/// A plain holder of public fields, with no behavior of its own.
	/// </summary>
	public class OrgChartProp
	{
        public string NameU;
        public string Label;
        public string SortKey;
        public int Type;
        public int Language;
    }
}
