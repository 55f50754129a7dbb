using System;
using System.Threading.Tasks;
using PrideRia.Domain.Parameters;
using Xunit;

namespace PrideRia.Core.Tests
{
    public class ParameterFactoryTests
    {
        /// <summary>
        /// The factory builds every mapped parameter once when it starts (a failing constructor
        /// shows the exception dialog, so the run is bounded). ST_total and the treble ratio are
        /// the two entries whose classes were missing or stood under another name.
        /// </summary>
        [Fact]
        public void TheFactoryBuildsEveryMappedParameter()
        {
            SettingsStore.Ensure();
            Task run = Task.Run(() =>
            {
                ParameterFactory factory = ParameterFactory.Instance();
                Assert.Equal(ParamClass.PC_STAGE, factory.GetParamClass(ParamType.PAR_STTOTAL));
                Assert.Equal(ParamClass.PC_REVERB, factory.GetParamClass(ParamType.PAR_TR_RT));
            });
            Assert.True(run.Wait(TimeSpan.FromMinutes(2)), "a parameter constructor failed");
            run.GetAwaiter().GetResult();
        }
    }
}
