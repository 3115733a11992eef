using System;
using System.Windows.Forms;

namespace ELRITRA
{
	class GotoListDocuments
	{
		/// <summary>
		/// Lists the full path of every open document, whatever its type, in a dialog whose OK
		/// button reads "Close".
		/// </summary>
		public static void DoListAllDocuments()
		{

			ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(
				false);

			// set up the dialog. Need to have selection off, ok visible
			// and the title says what to do
			NewDocSelectForm dialog = new NewDocSelectForm();
			dialog.Text="Document list";
			dialog.ResetMultiSelect();

			// Loop through the documents and add to the listbox of the dialog
			int i, N=Globals.ThisAddIn.Application.Documents.Count;
			// Visio collections are indexed from 1, so the loop runs from 1 to Count inclusive.
			for (i=1; i<=N; i++) {
				dialog.AddToListBox(Globals.ThisAddIn.Application.Documents[i].FullName);
			}

			// display the OK button
			dialog.EnableOK();

			// set the OK button to be "close"
			dialog.SetOKcaption("Close");

			// set save visibility
			dialog.EnableSave();
			dialog.MakeSaveVisible();

			// and show the dialog
			dialog.SetWhatToDo("list");
			dialog.Show();


		}
		/// <summary>
		/// Lists only drawing documents and preselects the active one, so the dialog opens on the
		/// current drawing.
		/// </summary>
		public static void DoGotoDocument()
		{
			ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(
				false);

			// set up the dialog
			NewDocSelectForm dialog = new NewDocSelectForm();
			dialog.Text="Document list";
			dialog.ResetMultiSelect();

			// loop through documents and add to the dialog, and also work out which is active
			int i;
			int index=0;
			int added=0;
			int N=Globals.ThisAddIn.Application.Documents.Count;
			for (i=1; i<=N; i++) {
				Microsoft.Office.Interop.Visio.Document doc;
				doc=Globals.ThisAddIn.Application.Documents[i];
				if (doc.Type == Microsoft.Office.Interop.Visio.VisDocumentTypes.visTypeDrawing) {
					dialog.AddToListBox( doc.FullName );
					added++;
					if (doc == Globals.ThisAddIn.Application.ActiveDocument) {
						// Index is the 1-based position among the added drawings, not among all
						// documents; it stays 0 if the active document is not a drawing.
						index=added;
					}
				}
			}

			// select that item
			try	{
				// The list is 0-based, so index 3 selects item 2; an exception here is ignored so
				// the dialog still opens.
				dialog.SelectItem( index-1);
			} catch	{ }
			
			// display the OK button
			dialog.EnableOK();

			// set the OK button to be "goto"
			dialog.SetOKcaption("Goto");

			// set save visibility
			dialog.EnableSave();
			dialog.MakeSaveVisible();

			// and show the dialog
			dialog.SetWhatToDo("goto");
			dialog.Show();

		}

		/// <summary>
		/// Lists the active document's pages and preselects the active page, matched by name; with
		/// no match the first page stays selected.
		/// </summary>
		public static void DoGotoPage()
		{
			ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(
				false);

			// set up the dialog
			NewDocSelectForm dialog = new NewDocSelectForm();
			dialog.Text="Page select / list";
			dialog.ResetMultiSelect();

			// loop through the pages in the active document to get document, page index
			int i;
			int page = 1;
			Microsoft.Office.Interop.Visio.Document doc;
			
			doc   = Globals.ThisAddIn.Application.ActiveDocument;
			int N = doc.Pages.Count;
			for(i=1; i<=N; i++)
			{
				string name;
				name=doc.Pages[i].Name;
				if (name == doc.Application.ActivePage.Name)
				{
					page=i;
				}
				dialog.AddToListBox(name);
			}
			try	{
				// Page is 1-based, so it is converted to the 0-based list position.
				dialog.SelectItem( page-1);
			} catch	{ }
			
			// display the OK button
			dialog.EnableOK();

			// set the OK button to be "goto"
			dialog.SetOKcaption("Goto");

			// set save visibility
			dialog.EnableSave();
			dialog.MakeSaveVisible();

			// and show the dialog
			dialog.SetWhatToDo("gotopage");
			dialog.Show();

		}
	}
}
