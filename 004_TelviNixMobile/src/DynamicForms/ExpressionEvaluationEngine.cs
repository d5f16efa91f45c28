/*
 * Decides whether a text condition holds. It splits the condition into tokens, reorders them into
 * postfix with a shunting-yard pass, and evaluates the result with two stacks. Values and function
 * results go on a string stack, while = and != compare two strings case-insensitively and push a
 * boolean, which 'and' and 'or' combine. For example, Status = 'Open' and Count != '0' becomes
 * Status Open = Count 0 != and.
 */
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.DynamicForms;

public class ExpressionEvaluationEngine
{
    private enum TokenType
    {
        Value,
        Operator,
        Function,
        OpenParen,
        CloseParen
    }

    /// <summary>
    /// These are names that take one parenthesized argument, matched case-insensitively in both
    /// parsing and evaluation.
    /// </summary>
    private readonly IEnumerable<string> oneArgFunctions;
    private readonly IEnumerable<string> allFunctions;

    public ExpressionEvaluationEngine(IEnumerable<string> noArgFunctions, IEnumerable<string> oneArgFunctions)
    {
        this.oneArgFunctions = oneArgFunctions;
        allFunctions = noArgFunctions.Concat(this.oneArgFunctions);
    }

    /// <summary>
    /// This delegate receives a function name and its argument, which is null for no-argument
    /// functions, and its result is stored via ToString. It must be set before IsSatisfied meets
    /// any function, because invoking a null delegate throws.
    /// </summary>
    public Func<string, string, object> Evaluate { private get; set; }

    public bool IsSatisfied(string expression)
    {
        var tokenQueue = ParseTokens(expression);
        var stack = new Stack<string>();
        var booleanStack = new Stack<bool>();

        foreach (var token in tokenQueue)
            switch (token.TokenType)
            {
                case TokenType.Value:
                    stack.Push(token.Value);
                    break;
                case TokenType.Function:
                    // A one-argument function comes right after its argument in postfix order, so
                    // that argument is the top value.
                    string argument = null;
                    if (oneArgFunctions.Any(f => token.Value.Equals(f, StringComparison.OrdinalIgnoreCase)))
                        argument = stack.Pop();
                    stack.Push(Evaluate(token.Value, argument).ToString());
                    break;
                case TokenType.Operator:
                    switch (token.Value.ToLowerInvariant())
                    {
                        case "=":
                            // Operands come from the string stack and the result goes to the
                            // boolean stack, so = and != compare values while 'and' and 'or' join
                            // comparisons.
                            var first = stack.Pop();
                            var second = stack.Pop();
                            booleanStack.Push(string.Equals(first, second, StringComparison.CurrentCultureIgnoreCase));
                            break;
                        case "!=":
                            var first3 = stack.Pop();
                            var second3 = stack.Pop();
                            booleanStack.Push(!string.Equals(first3, second3, StringComparison.CurrentCultureIgnoreCase));
                            break;
                        case "and":
                            var second1 = booleanStack.Pop();
                            var first1 = booleanStack.Pop();
                            booleanStack.Push(first1 && second1);
                            break;
                        case "or":
                            var second2 = booleanStack.Pop();
                            var first2 = booleanStack.Pop();
                            booleanStack.Push(first2 || second2);
                            break;
                    }

                    break;
            }

        // Exactly one boolean must remain, and it is the answer. A bare value with no comparison
        // leaves none, so the expression is rejected.
        if (booleanStack.HasSingleItem()) return booleanStack.Pop();

        throw new ArgumentException("Invalid expression");
    }

    /// <summary>
    /// Values and no-argument functions go straight to output, while operators and one-argument
    /// functions wait on the stack.
    /// </summary>
    private List<Token> ParseTokens(string expression)
    {
        var outputQueue = new List<Token>();
        var stack = new Stack<Token>();

        foreach (var token in ConvertExpressionToTokens(expression))
            switch (token.TokenType)
            {
                case TokenType.Value:
                    outputQueue.Add(token);
                    break;
                case TokenType.Function:
                    if (oneArgFunctions.Any(f => token.Value.Equals(f, StringComparison.OrdinalIgnoreCase)))
                        stack.Push(token);
                    else
                        outputQueue.Add(token);
                    break;
                case TokenType.Operator:
                    // Waiting operators are popped only while their precedence is strictly higher,
                    // so an operator of equal precedence stays stacked. An open paren below has
                    // precedence -1 and stops the loop. For example, in a = b and c, 'and' (2)
                    // pops '=' (3).
                    if (stack.Count > 0)
                    {
                        var top = stack.Peek();
                        while (top.TokenType == TokenType.Operator && stack.Count > 0)
                        {
                            top = stack.Peek();
                            if (token.Precedence >= top.Precedence) break;
                            outputQueue.Add(stack.Pop());
                        }
                    }

                    stack.Push(token);
                    break;
                case TokenType.OpenParen:
                    stack.Push(token);
                    break;
                case TokenType.CloseParen:
                    // Operators are flushed until the open paren, which ends the loop and is
                    // discarded without being output.
                    var operatorToken = stack.Pop();
                    while (operatorToken.TokenType == TokenType.Operator)
                    {
                        outputQueue.Add(operatorToken);
                        operatorToken = stack.Pop();
                    }

                    // A one-argument function waiting under the paren follows its argument, so
                    // fn('x') becomes x fn.
                    if (stack.Count > 0 && stack.Peek().TokenType == TokenType.Function)
                        outputQueue.Add(stack.Pop());
                    break;
            }

        while (stack.Count > 0)
            outputQueue.Add(stack.Pop());
        return outputQueue;
    }

    private IEnumerable<Token> ConvertExpressionToTokens(string expression)
    {
        // Capturing groups keep parens, =, whitespace, != and whole single-quoted strings as parts
        // of the split, so a quoted string that contains spaces stays one part.
        var regex = new Regex(@"([\(\)=\s])|(!\=)|('[^']*')");
        // == is folded into = before splitting, so both spellings mean equality.
        expression = expression.Replace("==", "=");
        var stringBreakout = regex.Split(expression);
        foreach (var part in stringBreakout)
        {
            var token = new Token { Value = part };
            switch (part.Trim().ToLowerInvariant())
            {
                case "":
                    continue;
                case "(":
                    token.TokenType = TokenType.OpenParen;
                    break;
                case ")":
                    token.TokenType = TokenType.CloseParen;
                    break;
                case "!=":
                case "or":
                case "and":
                case "=":
                    token.TokenType = TokenType.Operator;
                    break;
                default:
                    // A quoted part still has its quotes at this point and so can never match a
                    // function name. The quotes are then stripped from values, so 'Open' becomes
                    // Open.
                    token.TokenType = allFunctions.Any(f => f.Equals(part, StringComparison.OrdinalIgnoreCase))
                        ? TokenType.Function
                        : TokenType.Value;
                    if (token.TokenType == TokenType.Value) token.Value = token.Value.Trim('\'');
                    break;
            }

            yield return token;
        }
    }

    private class Token
    {
        public TokenType TokenType { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// A higher number binds tighter: or is 1, and is 2, = and != are 3, and every other token
        /// is -1.
        /// </summary>
        public int Precedence
        {
            get
            {
                if (TokenType == TokenType.Operator)
                {
                    if (Value.Equals("or", StringComparison.OrdinalIgnoreCase)) return 1;

                    if (Value.Equals("and", StringComparison.OrdinalIgnoreCase)) return 2;

                    if (Value == "=" || Value == "!=") return 3;

                    return -1;
                }

                return -1;
            }
        }
    }
}
