/*
 * Keeps seven process-wide static string lists that other code fills and later reads or clears.
 * Each list has an add, an indexed get, a size and a clear-all member. Six of the lists also have
 * a view method that opens a non-modal debug OutputDialog and prints the entries in insertion
 * order. Nothing clears a list automatically, so entries persist across uses until a clear-all
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Data; // required for DataSet
using System.Runtime.InteropServices; // needed for C#
using System.Windows.Forms; // required for app
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
	// data and methods used throughout project
	class MyGlobalData
	{
        /// <summary>
        /// Entries keep insertion order, and duplicates are kept.
        /// </summary>
        private static List<string> properties = new List<string>();
        public static void DoPropertiesAdd(string toAdd)
        {
            properties.Add(toAdd);
        }
        /// <summary>
        /// The index is zero-based, and an index outside 0..size-1 makes the list throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string DoPropertiesGet(Int16 index)
        {
            return properties[index];
        }
        /// <summary>
        /// On a List, Count() returns the same value as its Count property.
        /// </summary>
        public static Int32 GetPropertiesSize()
        {
            return properties.Count();
        }
        public static void DoPropertiesClearAll()
        {
            properties.Clear();
        }
        public static void ViewPropertiesData() // separate method for each of the 6 lists
        {
            // setup + start report
            OutputDialog dlg = new OutputDialog();
            dlg.Text = "Debug output";
            dlg.EnableExcelButton(false);
            dlg.EnableStopButton(false);
            dlg.EnableOutputSaveTextButton(false);
            dlg.Show(); // non-modal so dialog and stop button work
            dlg.BringToFront();

            // The size is read again on each pass. An empty list leaves the dialog blank.
            for (Int16 ii = 0; ii < GetPropertiesSize(); ii++) // one entry per iteration
            {
                dlg.OutputTextnl(DoPropertiesGet(ii));
            }
        }
        /// <summary>
        /// Holds user-defined entries with the same add, get, size and clear behaviour as
        /// properties.
        /// </summary>
        private static List<string> userDefined = new List<string>();
        public static void DoUserDefinedAdd(string toAdd)
        {
            userDefined.Add(toAdd);
        }
        public static string DoUserDefinedGet(Int16 index)
        {
            return userDefined[index];
        }
        public static Int32 GetUserDefinedSize()
        {
            return userDefined.Count();
        }
        public static void DoUserDefinedClearAll()
        {
            userDefined.Clear();
        }
        /// <summary>
        /// Shows the user-defined entries in a debug dialog, using the same flow as
        /// ViewPropertiesData.
        /// </summary>
        public static void ViewUserDefinedData()
        {
            // setup + start report
            OutputDialog dlg = new OutputDialog();
            dlg.Text = "Debug output";
            dlg.EnableExcelButton(false);
            dlg.EnableStopButton(false);
            dlg.EnableOutputSaveTextButton(false);
            dlg.Show(); // non-modal so dialog and stop button work
            dlg.BringToFront();

            for (Int16 ii = 0; ii < GetUserDefinedSize(); ii++) // one entry per iteration
            {
                dlg.OutputTextnl(DoUserDefinedGet(ii));
            }
        }
        /// <summary>
        /// Holds action entries. Every member that follows works the same way as its counterpart
        /// for properties.
        /// </summary>
        private static List<string> actions = new List<string>();
        public static void DoActionsAdd(string toAdd)
        {
            actions.Add(toAdd);
        }
        public static string DoActionsGet(Int16 index)
        {
            return actions[index];
        }
        public static Int32 GetActionsSize()
        {
            return actions.Count();
        }
        public static void DoActionsClearAll()
        {
            actions.Clear();
        }
        public static void ViewActionsData()
        {
            // setup + start report
            OutputDialog dlg = new OutputDialog();
            dlg.Text = "Debug output";
            dlg.EnableExcelButton(false);
            dlg.EnableStopButton(false);
            dlg.EnableOutputSaveTextButton(false);
            dlg.Show(); // non-modal so dialog and stop button work
            dlg.BringToFront();

            for (Int16 ii = 0; ii < GetActionsSize(); ii++) // one entry per iteration
            {
                dlg.OutputTextnl(DoActionsGet(ii));
            }
        }
        /// <summary>
        /// Holds layer entries, in insertion order.
        /// </summary>
        private static List<string> layers = new List<string>();
        public static void DoLayersAdd(string toAdd)
        {
            layers.Add(toAdd);
        }
        public static string DoLayersGet(Int16 index)
        {
            return layers[index];
        }
        public static Int32 GetLayersSize()
        {
            return layers.Count();
        }
        public static void DoLayersClearAll()
        {
            layers.Clear();
        }
        public static void ViewLayersData()
        {
            // setup + start report
            OutputDialog dlg = new OutputDialog();
            dlg.Text = "Debug output";
            dlg.EnableExcelButton(false);
            dlg.EnableStopButton(false);
            dlg.EnableOutputSaveTextButton(false);
            dlg.Show(); // non-modal so dialog and stop button work
            dlg.BringToFront();

            for (Int16 ii = 0; ii < GetLayersSize(); ii++) // one entry per iteration
            {
                dlg.OutputTextnl(DoLayersGet(ii));
            }
        }
        /// <summary>
        /// Holds text-transform entries, in insertion order.
        /// </summary>
        private static List<string> textTransform = new List<string>();
        public static void DoTextTransformAdd(string toAdd)
        {
            textTransform.Add(toAdd);
        }
        public static string DoTextTransformGet(Int16 index)
        {
            return textTransform[index];
        }
        public static Int32 GetTextTransformSize()
        {
            return textTransform.Count();
        }
        public static void DoTextTransformClearAll()
        {
            textTransform.Clear();
        }
        public static void ViewTextTransformData()
        {
            // setup + start report
            OutputDialog dlg = new OutputDialog();
            dlg.Text = "Debug output";
            dlg.EnableExcelButton(false);
            dlg.EnableStopButton(false);
            dlg.EnableOutputSaveTextButton(false);
            dlg.Show(); // non-modal so dialog and stop button work
            dlg.BringToFront();

            for (Int16 ii = 0; ii < GetTextTransformSize(); ii++) // one entry per iteration
            {
                dlg.OutputTextnl(DoTextTransformGet(ii));
            }
        }
        /// <summary>
        /// Holds connection-point entries, in insertion order.
        /// </summary>
        private static List<string> connectionPoints = new List<string>();
        public static void DoConnectionPointsAdd(string toAdd)
        {
            connectionPoints.Add(toAdd);
        }
        public static string DoConnectionPointsGet(Int16 index)
        {
            return connectionPoints[index];
        }
        public static Int32 GetConnectionPointsSize()
        {
            return connectionPoints.Count();
        }
        public static void DoConnectionPointsClearAll()
        {
            connectionPoints.Clear();
        }
        public static void ViewConnectionPointsData()
        {
            // setup + start report
            OutputDialog dlg = new OutputDialog();
            dlg.Text = "Debug output";
            dlg.EnableExcelButton(false);
            dlg.EnableStopButton(false);
            dlg.EnableOutputSaveTextButton(false);
            dlg.Show(); // non-modal so dialog and stop button work
            dlg.BringToFront();

            for (Int16 ii = 0; ii < GetConnectionPointsSize(); ii++) // one entry per iteration
            {
                dlg.OutputTextnl(DoConnectionPointsGet(ii));
            }
        }
        /// <summary>
        /// Holds geometry entries. It offers add, get, size and clear but no view method, so its
        /// contents are read only through DoGeometryGet.
        /// </summary>
        private static List<string> geometry = new List<string>();
        public static void DoGeometryAdd(string toAdd)
        {
            geometry.Add(toAdd);
        }
        /// <summary>
        /// The index is zero-based and must be below GetGeometrySize().
        /// </summary>
        public static string DoGeometryGet(Int16 index)
        {
            return geometry[index];
        }
        public static Int32 GetGeometrySize()
        {
            return geometry.Count();
        }
        public static void DoGeometryClearAll()
        {
            geometry.Clear();
        }
    }
}
