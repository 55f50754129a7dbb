/*
 * Runs the filter parser of a shared presentation library through reflection and checks which
 * items a filter expression keeps. Filter builds the parser around the given items and a
 * localization object, then calls Execute with the expression and returns the matching items in
 * their original order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace Insight.Tests
{
    /// <summary>The filter parser of the shared WPF library (internal and free of WPF types, so reached by reflection).</summary>
    public class FilterTests
    {
        private static List<string> Filter(string expression, params string[] items)
        {
            var library = Assembly.Load("PRIROLOR.Platform.Presentation.WPFStyles");
            // The true argument lets Activator call a non-public constructor.
            var localization = Activator.CreateInstance(library.GetType("PRIROLOR.Platform.Presentation.WPFStyles.LocalizationService"), true);
            var parser = Activator.CreateInstance(library.GetType("PRIROLOR.Platform.Presentation.WPFStyles.ShuntingYardParser"),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { items, localization }, null);
            try
            {
                return (List<string>)parser.GetType().GetMethod("Execute").Invoke(parser, new object[] { expression });
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the parser's own exception, so a failing test reports it rather than
                // the reflection wrapper.
                throw e.InnerException;
            }
        }

        [Fact]
        public void FilterWithNoTermsGivesEveryItem()
        {
            // Matching ignores case: alpha or beta keeps Alpha and Beta and drops Gamma. An
            // expression that is blank or made only of symbols keeps every item.
            Assert.Equal(new[] { "Alpha", "Beta" }, Filter("alpha or beta", "Alpha", "Beta", "Gamma"));
            Assert.Equal(new[] { "Alpha", "Beta" }, Filter("   ", "Alpha", "Beta"));
            Assert.Equal(new[] { "Alpha", "Beta" }, Filter("-- !", "Alpha", "Beta"));
        }
    }
}
