// The formula and dependency language of Pregunta.formula.
//
// 1. Formula questions (Pregunta.Type.Formula): an arithmetic expression over the answers of
//    other questions of the same process.
//
//      formula  := sum
//      sum      := product { ('+' | '-') product }
//      product  := unary { ('*' | '/') unary }
//      unary    := ('-' | '+') unary | primary
//      primary  := number | ref | command ref [ complement ] | '(' sum ')'
//      number   := digits [ '.' digits ]                    e.g. 2, 0.5
//      ref      := '{' question-id '}'                      e.g. {12}
//      command  := SUM | MINUS | MULT | DIV | COUNT | AVG   (any case)
//      complement := '[' option-id { ',' option-id } ']'   e.g. [4,5]
//
//    A ref stands for the value the survey gives that question (FormulaToken.value): a numeric
//    answer, 0 when empty or chosen from a list; for a yes/no question its `operacion` when the
//    answer is yes, else 0. A list question (ListaDesplegable, ...Predictiva, Catalogo) is read
//    through a command: the survey aggregates the `valor` of the chosen options with it (SUM,
//    MINUS = first minus the rest, MULT = product, DIV = first divided by the rest, COUNT =
//    number chosen, AVG), keeping only the options of the complement when one is given. The
//    survey takes the first command and the first complement of the formula for every list
//    question the formula reads.
//      Example: "({10} + {11}) * 2 - SUM{12}[4,5] / 3"
//    The result is an int (long when larger) when every operand is a whole number and nothing
//    is divided, otherwise a double (x / 0 gives infinity or NaN, which the survey shows empty).
//    An unknown question, a value that is not a number or a syntax error throws.
//
// 2. Other questions: enable/disable rules, one or more separated by ';'.
//
//      rules := rule { ';' rule }
//      rule  := IF '[' option-id { ',' option-id } ']' ( ENABLE | DISABLE ) '{' question-id { ',' question-id } '}'
//
//    The condition holds when the question's current answer (an option id, a list of ids, or
//    1/0 for yes/no) contains any of the listed ids. When it holds, ENABLE enables the listed
//    questions and DISABLE disables them; when it does not, the opposite. When two rules name
//    the same question, a rule whose condition holds wins.
//      Example: "IF [1] ENABLE {20,21}; IF [0] DISABLE {22}"
//    Rules that do not parse are left out (the survey opens with the others).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SiProVen.Shared.Application.Expressions
{
    /// <summary>Aggregations of the chosen options' valor.</summary>
    public enum EnumFormulaCommand
    {
        SUM,
        MINUS,
        MULT,
        DIV,
        COUNT,
        AVG
    }

    /// <summary>The value one question contributes to a formula.</summary>
    public class FormulaToken
    {
        public int pregunta_id { get; set; }
        public string value { get; set; }
        /// <summary>The value was aggregated from list options.</summary>
        public bool isSelectable { get; set; }
    }

    /// <summary>The enable/disable rules of a question (see the syntax above).</summary>
    public class Expression
    {
        public Expression(string formula)
        {
            Tokens = new List<ExpressionToken>();
            foreach (var rule in (formula ?? string.Empty).Split(';'))
            {
                var token = ExpressionToken.FromRule(rule);
                if (token != null)
                {
                    Tokens.Add(token);
                }
            }
        }

        public List<ExpressionToken> Tokens { get; }
    }

    /// <summary>One enable/disable rule, and the helpers that read formulas.</summary>
    public class ExpressionToken
    {
        public enum Action
        {
            Enable,
            Disable
        }

        private const string Commands = "SUM|MINUS|MULT|DIV|COUNT|AVG";

        private static readonly Regex Rule = new Regex(
            @"^\s*IF\s*\[([\d\s,]+)\]\s*(ENABLE|DISABLE)\s*\{([\d\s,]+)\}\s*$", RegexOptions.IgnoreCase);

        private static readonly Regex Command = new Regex(
            @"\b(" + Commands + @")\s*\{\s*\d+\s*\}(?:\s*\[([^\]]*)\])?", RegexOptions.IgnoreCase);

        private ExpressionToken(List<int> options, Action action, List<int> values)
        {
            Options = options;
            Event = action;
            Values = values;
        }

        /// <summary>Option ids of the condition.</summary>
        private List<int> Options { get; }

        /// <summary>Questions the rule enables or disables.</summary>
        public List<int> Values { get; }

        public Action Event { get; }

        /// <summary>True when any of the rule's option ids is among the current answer's ids.</summary>
        public bool ComputeCondition(List<int> currentOptions)
        {
            return currentOptions != null && Options.Any(currentOptions.Contains);
        }

        internal static ExpressionToken FromRule(string rule)
        {
            var match = Rule.Match(rule);
            if (!match.Success)
            {
                return null;
            }
            try
            {
                var action = match.Groups[2].Value.ToUpperInvariant() == "ENABLE" ? Action.Enable : Action.Disable;
                return new ExpressionToken(IdsFromComplement(match.Groups[1].Value).ToList(), action, IdsFromComplement(match.Groups[3].Value).ToList());
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>The question ids a formula reads, in order (a repeated id appears again). Throws on a syntax error.</summary>
        public static List<int> ExtractIds(string formula)
        {
            return FormulaEvaluator.Parse(formula).Refs;
        }

        /// <summary>The first command of the formula (upper case), or null.</summary>
        public static string ExtractCommand(string formula)
        {
            var match = Command.Match(formula ?? string.Empty);
            return match.Success ? match.Groups[1].Value.ToUpperInvariant() : null;
        }

        /// <summary>The complements (text between [ ]) of the formula's commands, in order.</summary>
        public static IEnumerable<string> ExtractCommandComplement(string formula)
        {
            return Command.Matches(formula ?? string.Empty).Cast<Match>()
                .Where(m => m.Groups[2].Success)
                .Select(m => m.Groups[2].Value)
                .ToList();
        }

        /// <summary>The option ids of a complement ("4,5" or "[4,5]"). Throws when one is not a number.</summary>
        public static IEnumerable<int> IdsFromComplement(string complement)
        {
            return complement.Trim().Trim('[', ']', '{', '}').Split(',')
                .Select(id => int.Parse(id.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture))
                .ToList();
        }

        /// <summary>The command named by text (any case). Throws for an unknown name.</summary>
        public static EnumFormulaCommand CommandFrom(string command)
        {
            var name = (command ?? string.Empty).Trim().ToUpperInvariant();
            foreach (EnumFormulaCommand value in Enum.GetValues(typeof(EnumFormulaCommand)))
            {
                if (value.ToString() == name)
                {
                    return value;
                }
            }
            throw new ArgumentException("Unknown formula command: " + command);
        }
    }

    /// <summary>Parses and evaluates formulas (recursive descent over the grammar above).</summary>
    internal class FormulaEvaluator
    {
        private readonly string text;
        private readonly IDictionary<int, string> values;
        private int position;
        private bool whole = true;

        private FormulaEvaluator(string formula, IDictionary<int, string> values)
        {
            text = formula ?? throw new ArgumentNullException(nameof(formula));
            this.values = values;
        }

        public List<int> Refs { get; } = new List<int>();

        internal static FormulaEvaluator Parse(string formula)
        {
            var parser = new FormulaEvaluator(formula, null);
            parser.Run();
            return parser;
        }

        internal static object Evaluate(string formula, List<FormulaToken> tokens)
        {
            var values = new Dictionary<int, string>();
            foreach (var token in tokens ?? new List<FormulaToken>())
            {
                values[token.pregunta_id] = token.value;
            }
            var parser = new FormulaEvaluator(formula, values);
            var result = parser.Run();
            if (parser.whole && !double.IsNaN(result) && !double.IsInfinity(result))
            {
                if (result >= int.MinValue && result <= int.MaxValue)
                {
                    return (int)result;
                }
                if (result >= long.MinValue && result <= long.MaxValue)
                {
                    return (long)result;
                }
            }
            return result;
        }

        private double Run()
        {
            var result = Sum();
            Skip();
            if (position < text.Length)
            {
                throw Error("unexpected '" + text[position] + "'");
            }
            return result;
        }

        private double Sum()
        {
            var result = Product();
            while (true)
            {
                if (Accept('+')) result += Product();
                else if (Accept('-')) result -= Product();
                else return result;
            }
        }

        private double Product()
        {
            var result = Unary();
            while (true)
            {
                if (Accept('*'))
                {
                    result *= Unary();
                }
                else if (Accept('/'))
                {
                    whole = false;
                    result /= Unary();
                }
                else return result;
            }
        }

        private double Unary()
        {
            if (Accept('-')) return -Unary();
            if (Accept('+')) return Unary();
            return Primary();
        }

        private double Primary()
        {
            Skip();
            if (Accept('('))
            {
                var result = Sum();
                Expect(')');
                return result;
            }
            if (Peek() == '{')
            {
                return Reference();
            }
            if (position < text.Length && char.IsDigit(text[position]))
            {
                var start = position;
                while (position < text.Length && (char.IsDigit(text[position]) || text[position] == '.')) position++;
                var number = double.Parse(text.Substring(start, position - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
                Track(number);
                return number;
            }
            if (position < text.Length && char.IsLetter(text[position]))
            {
                var start = position;
                while (position < text.Length && char.IsLetter(text[position])) position++;
                var name = text.Substring(start, position - start);
                if (!Enum.GetNames(typeof(EnumFormulaCommand)).Contains(name.ToUpperInvariant()))
                {
                    throw Error("unknown command " + name);
                }
                var result = Reference();
                if (Accept('['))
                {
                    var from = position;
                    while (position < text.Length && text[position] != ']') position++;
                    ExpressionToken.IdsFromComplement(text.Substring(from, position - from));
                    Expect(']');
                }
                return result;
            }
            throw Error(position < text.Length ? "unexpected '" + text[position] + "'" : "unexpected end");
        }

        private double Reference()
        {
            Expect('{');
            Skip();
            var start = position;
            while (position < text.Length && char.IsDigit(text[position])) position++;
            if (start == position) throw Error("question id expected");
            var id = int.Parse(text.Substring(start, position - start), CultureInfo.InvariantCulture);
            Expect('}');
            Refs.Add(id);
            if (values == null)
            {
                return 0;
            }
            if (!values.TryGetValue(id, out var value))
            {
                throw new KeyNotFoundException("No value for question " + id);
            }
            var number = ToNumber(value);
            Track(number);
            return number;
        }

        private static double ToNumber(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0;
            }
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out var number)
                || double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            throw new FormatException("Not a number: " + value);
        }

        private void Track(double number)
        {
            if (number != Math.Floor(number) || double.IsInfinity(number))
            {
                whole = false;
            }
        }

        private char Peek()
        {
            Skip();
            return position < text.Length ? text[position] : '\0';
        }

        private bool Accept(char c)
        {
            if (Peek() != c) return false;
            position++;
            return true;
        }

        private void Expect(char c)
        {
            if (!Accept(c)) throw Error("'" + c + "' expected");
        }

        private void Skip()
        {
            while (position < text.Length && char.IsWhiteSpace(text[position])) position++;
        }

        private FormatException Error(string message)
        {
            return new FormatException($"Formula \"{text}\" at {position}: {message}");
        }
    }
}
