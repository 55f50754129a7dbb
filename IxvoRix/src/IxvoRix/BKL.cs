using System.Security;
using System.Security.Permissions;
using System.Resources;

namespace IxvoRix
{
    /// <summary>
    /// Message codes and settings for a hardware license key.
    /// </summary>
    public partial class BKL
    {
    private static readonly short M_BKLIC_MSG1 = 2500;
    private static readonly short M_BKLIC_MSG2 = 2501;
    private static readonly short M_BKLIC_MSG3 = 2502;
    private static readonly short M_BKLIC_MSG4 = 2503;
    private static readonly short M_BKLIC_MSG5 = 2504;
    private static readonly short M_BKLIC_MSG6 = 2505;
    private static readonly short M_BKLIC_MSG7 = 2506;
    private static readonly short M_BKLIC_MSG8 = 2507;
    private static readonly short M_BKLIC_MSG9 = 2508;

    //
//BKLicMan Parallel Port:    0 = auto search LPT1..LPT3
//		                1 = LPT1
//		                2 = LPT2
//		                3 = LPT3
	private static readonly short LPTNUM = 0;

    //
//BKLicMan Key type:       0 = License Release
//		      16777217 = License Demo
//		      16777218 = Trial Release
//		      16777219 = Trial Demo
//		      16777220 = Trial Time
	private static int TYPE_DEMO = 17825793;


    };
}
