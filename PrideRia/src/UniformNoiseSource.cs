/*
 * Produces noise samples spread uniformly over [-1, 1), using a new Random on each call to
 * GetValues.
 */
using IxvoRix;
using PrideRia.App.Project;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using System;

internal sealed class UniformNoiseSource : ResultSource
{
    private int _refDist;
    internal UniformNoiseSource(int refDist)
    {
        _refDist = refDist;
    }
    internal override double[] GetValues(int valuesCount)
    {
        double[] res = new double[valuesCount];
        Random rnd = new Random();
        for (int i = 0; i < valuesCount; i++)
        {
            // Maps NextDouble's [0, 1) onto [-1, 1), so 0.25 becomes -0.5.
            res[i] = 2.0 * rnd.NextDouble() - 1.0;
        }

        return res;
    }
}
