// Stand-in for the mXparser library (org.mariuszgromada.math.mxparser), which NuGet does not serve
// here: only the Function and Expression members that ExpressionCalculator calls. The evaluation
// itself is handed on to info.lundin.math's ExpressionParser. Text that does not parse gives NaN.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using info.lundin.math;

namespace org.mariuszgromada.math.mxparser
{
    /// <summary>A named function of one or more arguments, such as f(x) = sin(x).</summary>
    public class Function
    {
        internal readonly string name, body;
        internal readonly string[] parameters;

        public Function(string functionName, string functionExpressionString, params string[] argumentsNames)
        {
            name = functionName;
            body = functionExpressionString;
            parameters = argumentsNames;
        }
    }

    /// <summary>An expression that may call the functions given with it, such as "f(1.5)".</summary>
    public class Expression
    {
        static readonly Regex Call = new Regex(@"^\s*(\w+)\s*\((.*)\)\s*$");
        readonly string text;
        readonly Function[] functions;

        public Expression(string expressionString, params Function[] functions)
        {
            text = expressionString;
            this.functions = functions;
        }

        /// <summary>The expression's value, or NaN when it or a function it calls does not parse.</summary>
        public double calculate()
        {
            try
            {
                Match call = Call.Match(text ?? "");
                Function function = functions.FirstOrDefault(f => call.Success && f.name == call.Groups[1].Value);
                if (function == null)
                {
                    return Evaluate(text, new string[0], new double[0]);
                }
                double[] arguments = call.Groups[2].Value.Split(',').Select(a => Evaluate(a, new string[0], new double[0])).ToArray();
                return arguments.Length == function.parameters.Length
                    ? Evaluate(function.body, function.parameters, arguments)
                    : double.NaN;
            }
            catch (Exception)
            {
                return double.NaN;
            }
        }

        /// <summary>Evaluates text with the given variables and the constant e.</summary>
        static double Evaluate(string expression, string[] names, double[] values)
        {
            ExpressionParser parser = new ExpressionParser();
            parser.Values.Add("e", Math.E);
            for (int i = 0; i < names.Length; i++)
            {
                parser.Values.Add(names[i], values[i]);
            }
            return parser.Parse(expression);
        }
    }
}
