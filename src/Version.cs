/*
 * Holds the build's version string as a fixed value and returns it unchanged from GetVersion.
 */
using System;

namespace ELRITRA
{
    class Version
    {
        private static readonly string VersionData = "3.11.29105.0";
        
        public static string GetVersion()
        {
            return VersionData;
        }
    }
}
