using System;
using System.Windows.Forms;

namespace ELRITRA
{
	public class HelpCode
	{
		public static void CheckForUpdates()
		{
			UpdateForm dialog = new UpdateForm();
			// The Visio main window handle is wrapped so the update dialog is modal to Visio.
			int hwnd = Globals.ThisAddIn.Application.WindowHandle32;
			dialog.ShowDialog( NativeWindow.FromHandle( (IntPtr)hwnd)
			                 );
		}

		// Called by the action handler associated with the menu system
		// display the enter registration key dialog
		public static void EnterRegistrationKey()
		{
			EnterRegistrationKeyDialog f = new EnterRegistrationKeyDialog();
			f.ShowDialog();
		}

		// Called by the action handler associated with the menu system
		// start the help file
		public static void HelpHandler()
		{

			// The help path is read from the registry, with an empty string as the default.
			System.Diagnostics.Process.Start (
				ELRITRA_Registry.GetELRITRARegistryRecurse( 
					"HelpPath", 

					"HelpPath", 
					""
				)
			);			
		}

		// Called by the VSTO delayed action handler.
		public static void DoAbout(int seconds, IWin32Window parent)
		{
			NagDialog dialog = new NagDialog();
			if (Globals.ThisAddIn.LicenseInfo.IsValid)
			{
				string name;
				name=Globals.ThisAddIn.LicenseInfo.UserName;
				// The newline puts the licensed user name on its own line.
				dialog.DisplayRegistration(  "This software is registered to\n" + name );
			}
			else
			{
				dialog.DisplayRegistration("This software is unregistered");
			}
			dialog.SetCountdownTimer( seconds );
			if (parent==null)
			{
				parent = NativeWindow.FromHandle((IntPtr)Globals.ThisAddIn.Application.WindowHandle32);
			}

			dialog.ShowDialog();
		}

		// Called by the action handler associated with the menu system
		public static void AboutHandler()
		{
			FormAbout about = new FormAbout();    		
			int hwnd = Globals.ThisAddIn.Application.WindowHandle32;
			about.ShowDialog( NativeWindow.FromHandle((IntPtr)hwnd) );
		}

	}
}
