/*
 * Filters a list of strings with a boolean search expression made of words, quoted phrases,
 * parentheses and the keywords and, or and not. Execute splits the text into tokens, then reorders
 * them into postfix form with the shunting-yard algorithm. It evaluates that form on a stack of
 * lists: each term becomes the source items that contain it, and operators combine those lists by
 * intersection, union or complement. And and or share one precedence and group left to right,
 * while not binds tighter. Malformed expressions raise exceptions whose messages come from the
 * localization service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   internal class ShuntingYardParser
    {
        private List<string> m_SourceList;
        private LocalizationService m_LocalizationService;
        /// <summary>
        /// Per-operator parsing data. Prec is compared by Precedence, Associativity decides whether
        /// an equal-precedence operator on the stack is popped, and OperatorType tells the
        /// evaluator whether to pop one operand or two.
        /// </summary>
        internal struct PrecedensAssociativity
        {
            public enum OperatorTypes
            {
                Unary,

                Binary
            };

            public enum Asso
            {
                Left,

                Right
            };

            public int Prec;

            public Asso Associativity;

            public OperatorTypes OperatorType;

            public PrecedensAssociativity(int p, Asso a, OperatorTypes ot = OperatorTypes.Binary)
            {
                Prec = p;

                Associativity = a;

                OperatorType = ot;
            }
        };

        /// <summary>
        /// Parentheses have no entry here. The parse loop stops at a left parenthesis before any
        /// lookup, and evaluation throws on one before GetOperatorType is called.
        /// </summary>
        private Dictionary<Operators, PrecedensAssociativity> m_PrecedenseDict = new Dictionary<Operators, PrecedensAssociativity> {
            { Operators.And,  new PrecedensAssociativity(2, PrecedensAssociativity.Asso.Left, PrecedensAssociativity.OperatorTypes.Binary) },
            { Operators.Or,   new PrecedensAssociativity(2, PrecedensAssociativity.Asso.Left, PrecedensAssociativity.OperatorTypes.Binary)},
            { Operators.Not,  new PrecedensAssociativity(3, PrecedensAssociativity.Asso.Right, PrecedensAssociativity.OperatorTypes.Unary)}
        };

        enum Operators { And, Or, Not, LeftParenthes, RightParenthes };
     

        public ShuntingYardParser(IList<string> sourceList, LocalizationService localizationService)
        {
            // Copies the caller's list, so results reflect the items as they were when the parser
            // was built.
            m_SourceList        = new List<string>(sourceList);
            m_LocalizationService = localizationService;

        }

        /// <summary>
        /// Returns every source item when the expression is null, empty, a single "*" or has no word
        /// or parenthesis (only spaces or punctuation). Throws
        /// with a localized message on unbalanced parentheses, too many operators or a missing
        /// operator.
        /// </summary>
        public List<string> Execute(string expression)
        {
            if (string.IsNullOrEmpty(expression) || "*".Equals(expression.Trim()))
            {
                return m_SourceList.ToList();
            }

            List<string> input   = GetInputList(expression);
            if (input.Count == 0)
            {
                return m_SourceList.ToList();
            }
            // output collects postfix tokens: strings for terms and Operators values for
            // operators. ops holds pending operators and left-parenthesis markers.
            Stack<object> output = new Stack<object>();
            Stack<Operators> ops = new Stack<Operators>();

            foreach (string token in input)
            {
                if (token == "(")
                {
                    ops.Push(Operators.LeftParenthes);
                }
                else if (token == ")")
                {
                    bool found = false;
                    // Moves operators to output until the matching left parenthesis is reached.
                    // The parenthesis stays on ops so the Pop after the loop can discard it.
                    while (ops.Count > 0)
                    {
                        if (ops.Peek() == Operators.LeftParenthes)
                        {
                            found = true;
                            break;
                        }
                        output.Push(ops.Pop());
                    }
                    if (!found)
                    {
                        // Reached when a right parenthesis has no open left one, as in "a )".
                        throw new Exception(m_LocalizationService[LocalizationService.TextEnums.MissingLeftParenthes]);
                    }
                    ops.Pop();
                }
                else if (IsOperator(token))
                {
                    Operators opr = TypecastOperator(token);
                    while (ops.Count > 0)
                    {
                        Operators tmp = ops.Peek();
                        if (tmp == Operators.LeftParenthes || tmp == Operators.RightParenthes)
                        {
                            break;
                        }
                        // Left-associative operators pop stacked operators of equal or higher
                        // precedence, while right-associative ones pop only strictly higher ones.
                        // Example: in "a or b and c" the and pops or, giving a b or c and, which
                        // reads as (a or b) and c. In "not not a" the second not leaves the first
                        // on the stack.
                        if ((Association(opr) == PrecedensAssociativity.Asso.Left && Precedence(opr, tmp) <= 0)
                            || (Association(opr) == PrecedensAssociativity.Asso.Right && Precedence(opr, tmp) < 0))
                            {
                            output.Push(ops.Pop());
                        }
                        else
                        {
                            break;
                        }
                    }
                    ops.Push(opr);
                }
                else
                {
                    output.Push(token);
                }
            }

            // Remaining operators, including any unclosed left parenthesis, go to output so that
            // evaluation can detect the unclosed parenthesis.
            while (ops.Count > 0)
            {
                output.Push(ops.Pop());
            }

            // Enumerating a Stack yields the top item first, so Reverse restores push order.
            // Example: "apple and not green" becomes apple green not and.
            Queue<object> queue = new Queue<object>(output.Reverse());
            Stack<List<string>> evaluationStack = new Stack<List<string>>();

            // A lone token is treated as a term and matched here. On the general path each
            // operand is matched as it is pushed.
            if (queue.Count == 1)
            {
                var token = queue.Dequeue().ToString();

                evaluationStack.Push(GetFromSourceList(new List<string> { token }));
            }
            else
            {
                while (queue.Count > 0)
                {
                    object token = queue.Dequeue();
                    Type t = token.GetType();

                    if (t == typeof(List<string>))
                    {
                        evaluationStack.Push((List<string>)token);
                    }
                    else if (t == typeof(string))
                    {
                        // Each term becomes the list of source items containing it, so operators
                        // only ever combine lists.
                        evaluationStack.Push(GetFromSourceList(new List<string>() { token as string }));
                    }
                    else if (t == typeof(Operators))
                    {
                        if (Operators.LeftParenthes.Equals(token))
                        {
                            // An unclosed left parenthesis, as in "( a", is reported here.
                            throw new ArgumentException(m_LocalizationService[LocalizationService.TextEnums.MissingRightParenthes]);
                        }
                    }

                    if (t == typeof(Operators) && GetOperatorType((Operators)token) == PrecedensAssociativity.OperatorTypes.Unary) 
                    {
                        // Not replaces the top list with its complement, so in postfix order its
                        // operand must already be on the stack.
                        evaluationStack.Push(EvaluateUnary((Operators)token, evaluationStack.Pop()));
                    }
                    else if (t == typeof(Operators))
                    {
                        // r1 is the right operand because it was pushed last, and r2 beneath it is
                        // the left one. Example: with source Red apple, Green apple, Banana,
                        // "apple and not green" gives r2 = Red apple, Green apple and r1 = Red
                        // apple, Banana, so the result is Red apple.
                        List<string>  r1 = evaluationStack.Pop();

                        if (evaluationStack.Count == 0)
                        {
                            // A binary operator with only one list available, as in "a and", is
                            // reported as one operator too many.
                            throw new ArgumentException(m_LocalizationService[LocalizationService.TextEnums.OperatorTooMuch]);
                        }

                        List<string>  r2 = evaluationStack.Pop();

                        evaluationStack.Push(Evaluate(r2, (Operators)token, r1));
                    }
                }
            }
            if (evaluationStack.Count > 1)
            {
                // Terms with no operator between them, as in "red green", leave more than one list
                // on the stack.
                throw new ArgumentException(m_LocalizationService[LocalizationService.TextEnums.MissingOperator]);
            }
            // The one remaining list is the result. Input such as "()" leaves the stack empty, and
            // Peek then throws InvalidOperationException.
            return evaluationStack.Peek();
        }

        private List<string> GetInputList(string expression)
        {
            // Matches, in order of preference, a double-quoted run of word characters and
            // whitespace, a single word, or a parenthesis. All other characters are skipped.
            Match match = Regex.Match(expression.Trim(), @"(\""(\w+||\s+)*\""|\w+|\(|\))");

            List<string> list = new List<string>();
            while(match.Success)
            {
                // Quotes are stripped, so "red apple" becomes one term containing a space, and a
                // quoted keyword such as "and" is still read as an operator.
                list.Add(match.Value.Replace(@"""", ""));
                match = match.NextMatch();
            }

            // Drops empty tokens, such as the one an empty pair of quotes produces.
            list = list.Where(s => !String.IsNullOrEmpty(s)).ToList();

            return list;
        }

        private List<string> GetFromSourceList(List<string> list)
        {
            List<string> result = new List<string>();

            foreach (var item in list)
            {
                foreach (var source in m_SourceList)
                {
                    // A case-insensitive substring test under the invariant culture, so "APP"
                    // matches "Red apple". Duplicates in the source are kept.
                    if (source.IndexOf(item, 0, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        result.Add(source);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every source item that is not in the given list of matched items. Duplicates
        /// are removed.
        /// </summary>
        private List<string> GetNotInFromSourceList(List<string> list)
        {
            List<string> result = new List<string>();

            foreach (var source in m_SourceList)
            {
                if (!list.Contains(source))
                {
                    result.Add(source);
                }
            }

            result = result.Distinct().ToList();

            return result;
        }

        private List<string> EvaluateUnary(Operators opr,  List<string> resultInput)
        {
            List<string> result = new List<string>();

            switch (opr)
            {
                case Operators.Not:
                    // The complement is taken against the full source list, not against the
                    // current filter result.
                    result.AddRange(GetNotInFromSourceList(resultInput));
                    break;
            }

            return result;
        }
        /// <summary>
        /// Both operands are already matched source items, so they are combined as sets.
        /// </summary>
        private List<string> Evaluate(List<string> result1, Operators opr, List<string> result2)
        {
            List<string> resultB = new List<string>();

            switch (opr)
            {
                case Operators.And:
                    // Intersect and Union both drop duplicates and keep the order of first
                    // appearance, left operand first. Example: A, B or B, C gives A, B, C, while
                    // A, B and B, C gives B.
                    resultB.AddRange(result1.Intersect(result2));
                    break;
                case Operators.Or:
                    resultB.AddRange(result1.Union(result2));
                    break;
            }

            return resultB;
        }

        private bool IsOperator(string opr)
        {
            bool result = false;

            // Lower-casing makes the keyword check case-insensitive, so AND, And and and are all
            // operators. A word such as "android" is not, because the whole token must match.
            opr = opr.ToLower();

            if(opr == "or" || opr == "and" || opr =="not")
            {
                result = true;
            }

            return result;
        }

       
        private Operators TypecastOperator(string opr)
        {
            // Only called after IsOperator has accepted the token, so the text is one of the three
            // keywords and parses, ignoring case, to And, Or or Not.
            return (Operators)Enum.Parse(typeof(Operators), opr, true);
        }

        private PrecedensAssociativity.Asso Association(Operators opr)
        {
            return m_PrecedenseDict[opr].Associativity;
        }

        private int Precedence(Operators opr1, Operators opr2)
        {
            // Returns the sign of the precedence difference. For example, Not (3) against And (2)
            // gives 1, and And against Or gives 0.
            int result = 0;

            if(m_PrecedenseDict[opr1].Prec == m_PrecedenseDict[opr2].Prec)
            {
                result = 0;
            }
            else if(m_PrecedenseDict[opr1].Prec > m_PrecedenseDict[opr2].Prec)
            {
                result = 1;
            } 
            else
            {
                result = -1;
            }

            return result;
        }

        private PrecedensAssociativity.OperatorTypes GetOperatorType(Operators opr)
        {
            return m_PrecedenseDict[opr].OperatorType;
        }

    }
}
