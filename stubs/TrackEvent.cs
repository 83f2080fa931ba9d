// Stand-in for the analytics service that the installer reports its outcome to. That service is
// not rebuilt: the report is printed as one line.
using System;

namespace UploadinatorInstaller
{
    static class TrackEvent
    {
        public static void Installed(bool success, bool wasUpgrade, bool upgradingFromFluffy)
        {
            Console.WriteLine("TrackEvent.Installed: success=" + success + ", wasUpgrade=" + wasUpgrade + ", upgradingFromFluffy=" + upgradingFromFluffy);
        }
    }
}
