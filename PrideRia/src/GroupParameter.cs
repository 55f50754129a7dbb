using System;

using PrideRia.Domain.Parameters;
using IxvoRix;
using PrideRia.App.Project;

internal sealed class GroupParameter : GroupRegressionParameter
{
    #region public methods

    public GroupParameter(clsGroup group) : base(group)
    {
        this.Type = ParamType.PAR_RP;
        this.ShortName = "$\\overline{R_P}$";
        this.LongName = "Average ripple";
        this.Unit = "dB";
        // Only the type, the names, the unit and an evaluation point of 0.2 are set here.
        evaluationPoint = 0.2f;
    }

    #endregion
}
