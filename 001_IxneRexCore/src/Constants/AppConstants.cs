/*
 * Application name and version, held as compile-time string constants.
 */
using System;

namespace IxneRex.Core.Constants
{
    public static class AppConstants
    {
        public const string ApplicationName =
            "IxneRex";

        public const string Version = "4.1";
    }
}
