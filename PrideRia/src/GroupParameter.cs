/*
 * Configures a group regression parameter, passing the group to its base and setting its type,
 * display names, metre unit and an evaluation point of 0.2.
 */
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
        this.ShortName = "$r_P$";
        this.LongName = "Privacy distance";
        this.Unit = "m";
        evaluationPoint = 0.2f;
    }

    #endregion
}
