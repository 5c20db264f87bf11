using System;
using System.Collections.Generic;
using System.Linq;
using SiProVen.Shared.Application.Expressions;
using SiProVen.Shared.Entities;
using Xunit;

namespace SiProven.Tests.Shared
{
    public class FormulaTests
    {
        private static List<FormulaToken> Values(params (int id, string value)[] values)
        {
            return values.Select(v => new FormulaToken { pregunta_id = v.id, value = v.value }).ToList();
        }

        [Fact]
        public void WholeOperandsWithoutDivisionGiveAnInt()
        {
            // Precedence applies: 3 + 4 * 2 = 11.
            Assert.Equal(11, Pregunta.UpdateFormula("{1} + {2} * 2", Values((1, "3"), (2, "4"))));
            // SUM{3}[4,5] counts as 5 here, so -(8 - 5) * 1 = -3.
            Assert.Equal(-3, Pregunta.UpdateFormula("-({1} - SUM{3}[4,5]) * 1", Values((1, "8"), (3, "5"))));
            // Empty and null values count as 0.
            Assert.Equal(0, Pregunta.UpdateFormula("{1} + {2}", Values((1, ""), (2, null))));
            // 3000000000 * 2 exceeds int, so the result is a long.
            Assert.Equal(6000000000L, Pregunta.UpdateFormula("{1} * 2", Values((1, "3000000000"))));
        }

        [Fact]
        public void DivisionOrFractionsGiveADouble()
        {
            Assert.Equal(3.5, Pregunta.UpdateFormula("({1} + {2}) / 2", Values((1, "3"), (2, "4"))));
            // A decimal operand gives a double even when the result is whole.
            Assert.Equal(5.0, Pregunta.UpdateFormula("{1} * 2", Values((1, "2.5"))));
            // Division by zero gives infinity, not an exception.
            Assert.True(double.IsInfinity((double)Pregunta.UpdateFormula("{1} / {2}", Values((1, "1"), (2, "0")))));
        }

        [Theory]
        [InlineData("{1} +")]
        [InlineData("{a} + 1")]
        [InlineData("FOO{1}")]
        [InlineData("({1}")]
        public void SyntaxErrorsThrow(string formula)
        {
            // ExtractIds throws FormatException; UpdateFormula may throw any exception type.
            Assert.ThrowsAny<FormatException>(() => ExpressionToken.ExtractIds(formula));
            Assert.ThrowsAny<Exception>(() => Pregunta.UpdateFormula(formula, Values((1, "1"))));
        }

        [Fact]
        public void MissingOrNonNumericValuesThrow()
        {
            // A missing value throws, unlike an empty one.
            Assert.ThrowsAny<Exception>(() => Pregunta.UpdateFormula("{1} + {2}", Values((1, "1"))));
            Assert.ThrowsAny<Exception>(() => Pregunta.UpdateFormula("{1}", Values((1, "3,5,7"))));
        }

        [Fact]
        public void ReadsIdsCommandAndComplement()
        {
            const string formula = "({10} + {11}) * 2 - avg{12}[4, 5] / 3 + {10}";
            // Ids come in order with repeats kept; the command is upper-cased and spaces in the
            // brackets are allowed.
            Assert.Equal(new List<int> { 10, 11, 12, 10 }, ExpressionToken.ExtractIds(formula));
            Assert.Equal("AVG", ExpressionToken.ExtractCommand(formula));
            var complement = ExpressionToken.ExtractCommandComplement(formula).FirstOrDefault();
            Assert.Equal(new[] { 4, 5 }, ExpressionToken.IdsFromComplement(complement));
            Assert.Equal(EnumFormulaCommand.AVG, ExpressionToken.CommandFrom("avg"));
            Assert.Throws<ArgumentException>(() => ExpressionToken.CommandFrom("1"));

            Assert.Null(ExpressionToken.ExtractCommand("{1} + 2"));
            // A command without brackets has no complement.
            Assert.Empty(ExpressionToken.ExtractCommandComplement("COUNT{3} + 2"));
        }

        [Fact]
        public void DependencyRulesEnableOrDisableOnChosenOptions()
        {
            var expression = new Expression("IF [1] ENABLE {20,21}; if [3, 7] disable {22}; IF [x] ENABLE {1}; rubbish");
            // Rules split on ";" and keywords ignore case; "IF [x]" and "rubbish" are dropped.
            Assert.Equal(2, expression.Tokens.Count);

            var enable = expression.Tokens[0];
            Assert.Equal(ExpressionToken.Action.Enable, enable.Event);
            Assert.Equal(new List<int> { 20, 21 }, enable.Values);
            // True when any chosen option is in the rule's list; none chosen gives false.
            Assert.True(enable.ComputeCondition(new List<int> { 1 }));
            Assert.False(enable.ComputeCondition(new List<int> { 0 }));
            Assert.False(enable.ComputeCondition(new List<int>()));

            var disable = expression.Tokens[1];
            Assert.Equal(ExpressionToken.Action.Disable, disable.Event);
            Assert.True(disable.ComputeCondition(new List<int> { 2, 7 }));

            Assert.Empty(new Expression(null).Tokens);
        }

        [Fact]
        public void OnlyNonFormulaQuestionsCarryRules()
        {
            var sino = new Pregunta { tipo_respuesta_id = (int)Pregunta.Type.SiNo, formula = "IF [1] ENABLE {2}" };
            // A SiNo question's formula text makes it carry rules; HasFormula is true only once
            // Expression is set.
            Assert.True(sino.HasDependencies && sino.IsDependency);
            Assert.False(sino.HasFormula);
            sino.Expression = new Expression(sino.formula);
            Assert.True(sino.HasFormula);

            var formula = new Pregunta { tipo_respuesta_id = (int)Pregunta.Type.Formula, formula = "{1} + {2}" };
            // A Formula question never carries rules.
            Assert.False(formula.HasDependencies);
            Assert.False(new Pregunta { tipo_respuesta_id = (int)Pregunta.Type.SiNo }.HasDependencies);
        }
    }
}
