/*
 * Checks how namespace-pair allow and deny rules decide whether one type's access to another
 * counts as a violation.
 */
using System.Collections.Generic;
using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.RelationshipViolation;
using Xunit;

namespace TelreLix.Tests.RelationshipViolation
{
    [Collection("CodeModel")]
    public class AccessedTypesRuleAnalyserTests
    {
        /// <summary>
        /// Only the enclosing namespace matters to the analyser in this test, so every type gets
        /// the same name.
        /// </summary>
        private static TypeDefinition TypeIn(string namespaceName)
        {
            return new TypeDefinition("T") { EnclosingNamespace = new NamespaceDefinition { FullQualifiedName = namespaceName } };
        }

        [Fact]
        public void DenyRulesAreViolationsAllowRulesAndUnruledPairsAreNot()
        {
            var analyser = new AccessedTypesRuleAnalyser(new List<ViolationRule>
            {
                new ViolationRule { FromNamespace = "App.Ui.Admin", ToNamespace = "App.Data", Kind = RuleKind.Allow },
                new ViolationRule { FromNamespace = "App.Ui", ToNamespace = "App.Data", Kind = RuleKind.Deny },
            });

            // Deny applies to the exact pair and to sub-namespaces on both sides, such as
            // App.Ui.Views to App.Data.Sql. The narrower allow for App.Ui.Admin wins over the
            // broader deny. App.UiTools is not treated as under App.Ui despite sharing the text
            // prefix. The reverse direction has no rule, so it is not a violation.
            Assert.True(analyser.ViolatesRules(TypeIn("App.Ui"), TypeIn("App.Data")));
            Assert.True(analyser.ViolatesRules(TypeIn("App.Ui.Views"), TypeIn("App.Data.Sql")));
            Assert.False(analyser.ViolatesRules(TypeIn("App.Ui.Admin"), TypeIn("App.Data")));
            Assert.False(analyser.ViolatesRules(TypeIn("App.UiTools"), TypeIn("App.Data")));
            Assert.False(analyser.ViolatesRules(TypeIn("App.Data"), TypeIn("App.Ui")));
        }
    }
}
