// Stands in for Umeng's analytics SDK: each call prints itself.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void Start()
        {
            Console.Out.WriteLine("[umeng] Analytics.Start()");
        }

        public static void SetLogEnabled(bool enabled)
        {
            Console.Out.WriteLine("[umeng] Analytics.SetLogEnabled(" + enabled + ")");
        }
    }
}
