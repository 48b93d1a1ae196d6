/*
 * Evaluates arithmetic formula strings and returns the result as text. The public Evaluate first
 * replaces ${name} and {name} parameters with numbers from the caller's resolver. It then
 * collapses sum, avg, min, max and truncate calls into literal numbers, converts the remaining
 * text to postfix with a shunting-yard pass, and runs that postfix on a value stack.
 * ParseExpression fills the shared output queue and ops stack, and the parameterless Evaluate
 * reads that queue, so the two must run back to back; function arguments are parsed with the same
 * pair, which is why all expansion finishes before the final parse. ParseColumnFunctions is a
 * separate entry that replaces columnsum, columnavg, columnmin and columnmax calls with aggregates
 * of values looked up in a dictionary. A CalculationEngineException comes back as its message,
 * three other exception types come back as the word Error, and any other exception reaches the
 * caller.
 */
using System;
using System.Collections;
using System.Globalization;
using ValteMex.Logging;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace ValteMex.NPM.Common
{
  public class CalculationEngine
  {
    #region fields

    /// <summary>
    /// Names of the calls that ProcessMultiParamFunction expands before parsing. The same
    /// alternation also drives the comma check in Evaluate. A match is a name followed by optional
    /// whitespace and '(', found case-insensitively anywhere in the text.
    /// </summary>
    private const string functionsList = "avg|sum|min|max|truncate";
    /// <summary>
    /// Powers of 1024 used by the Xto... and ...To... conversions in PerformOperation; for example,
    /// 2048 through XtoKilo gives 2.
    /// </summary>
    private const double kilobyte = 1024;
    private const double megabyte = 1024 * 1024;
    private const double gigabyte = 1024 * 1024 * 1024;
    /// <summary>
    /// Written with 1024.0 so the product is computed as a double: 1024 to the fourth power exceeds
    /// the Int32 range, and an overflowing constant int expression does not compile.
    /// </summary>
    private const double terabyte = 1024.0 * 1024.0 * 1024.0 * 1024.0;
    private const double petabyte = 1024.0 * 1024.0 * 1024.0 * 1024.0 * 1024.0;
    private const int minute = 60;
    private const int hour = 60 * 60;
    /// <summary>
    /// Postfix token queue built by ParseExpression and consumed by the parameterless Evaluate. It
    /// is replaced with a new queue on each parse, so a nested parse in GetParamaters discards
    /// whatever an earlier parse left here.
    /// </summary>
    private Queue output;
    /// <summary>
    /// Operator stack of the shunting-yard pass; ParseExpression recreates it on every call.
    /// </summary>
    private Stack ops;
    /// <summary>
    /// Text snapshots of the most recent ParseExpression call, exposed through the properties
    /// below. Every parse overwrites them, including parses run for function arguments.
    /// </summary>
    private String _originalExpression;
    private String _transitionExpression;
    private String _postfixExpression;


    #endregion

    #region public methods

    /// <summary>
    /// The expression as entered by the user
    /// </summary>
    public String OriginalExpression
    {
      get
      {
        // Holds the string last handed to ParseExpression. After a successful public Evaluate,
        // this is the formula with parameter values and sum/avg/min/max/truncate results already
        // substituted, not the raw input. Empty before the first parse.
        return _originalExpression;
      }
    }

    /// <summary>
    /// The expression after it has been split into tokens, where each token is followed by a space,
    /// with no extra whitespace, e.g.
    ///   ( a * ( b - ( c / 100 ) * b ) / 8 )
    /// </summary>
    public String TransitionExpression
    {
      get
      {
        // Example: 2*(3-1) is stored as '2 * ( 3 - 1 )'. A unary minus shows up as '~', as in '3 -
        // ~ 2' for 3--2.
        return _transitionExpression;
      }
    }

    /// <summary>
    /// Expression converted to postfix, where one character is output, followed by a space, 
    /// with extra whitespace removed.
    /// </summary>
    public String PostfixExpression
    {
      get
      {
        // For 2*(3-1) this is '2 3 1 - * ': the tokens in evaluation order, each followed by one
        // space, including the last.
        return _postfixExpression;
      }
    }
    public CalculationEngine()
    {
      // The snapshots start empty rather than null, so reading a property before any parse yields
      // an empty string; output and ops stay null until ParseExpression runs.
      _originalExpression = String.Empty;
      _transitionExpression = String.Empty;
      _postfixExpression = String.Empty;
    }

    /// <summary>
    /// Retrieves the names of parameters.
    /// </summary>
    /// <param name="expression"></param>
    /// <returns>IList of Paramater Names</returns>
    public IList<string> ExtractParamaterNames(string expression)
    {
      // Collects names in the order found, first all ${...} forms and then all {...} forms,
      // keeping duplicates. A ${name} can also yield its inner name from the second pattern, so
      // '${cpu}' gives both '${cpu}' and 'cpu'.
      IList<string> names = new List<string>();

      #region find parameters (e.g. ${parameter Name}) matches
      // The ${...} name keeps its '$' and braces, so '${ disk free }' comes back as the whole
      // matched text, trimmed only outside. This lets Evaluate replace it as a literal string.
      MatchCollection paramMatches = Regex.Matches(expression, @"(?<name>([$]){1}(\s)*(\{){1}([^}])*(\s)*(\}){1})", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
      if (paramMatches.Count > 0)
      {
        foreach (Match paramMatch in paramMatches)
        {
          names.Add(paramMatch.Groups["name"].Value.Trim());
        }
      }
      #endregion

      #region find legacy parameters (e.g. {parameter Name}) matches
      // Legacy names are word characters optionally joined by a run of * + \ | / -, with optional
      // spaces just inside the braces. For example, '{ a-b }' gives 'a-b', while a name with an
      // inner space such as '{a b}' is not matched.
      MatchCollection matches = Regex.Matches(expression, @"\{\s*((\w)*[*+\\|/-]*(\w)*)\s*\}", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
      if (matches.Count > 0)
      {
        foreach (Match parameterMatch in matches)
        {
          string paramName = parameterMatch.Groups[1].Value.Trim();
          names.Add(paramName);
        }
      }
      #endregion

      return names;
    }

    /// <summary>
    /// Evaluates the specified expression.
    /// </summary>
    /// <param name="expression">The expression.</param>
    /// <returns>result of expression or Error</returns>
    public String Evaluate(String expression)
    {
      // Passes a null resolver, which is invoked only for names that ExtractParamaterNames finds.
      // With a parameter present, invoking the null delegate throws NullReferenceException, which
      // none of the catch blocks handle.
      return Evaluate(expression, null);
    }

    /// <summary>
    /// Evaluates the specified expression.
    /// </summary>
    /// <param name="expression">The expression.</param>
    /// <param name="parameterResolver">An anonymous delegate, called for each parameter
    ///     in the expression, where the sender contains the name of a parameter which is 
    ///     being evaluated in the expression, and event args should contain the value for 
    ///     that parameter</param>
    /// <returns></returns>
    public String Evaluate(String expression, ParameterResolverDelegate parameterResolver)
    {

      #region Ensure that the column functions are not submuted as a part of the expression.
      // Everything up to the final ToString runs inside this try, so engine errors become return
      // values rather than exceptions.
      try
      {
        MatchCollection methodMatches1 = Regex.Matches(expression, @"(\s)*(?<function>columnavg|columnsum|columnmin|columnmax)(\s)*[(]{1}", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        MatchCollection methodMatches2 = Regex.Matches(expression, @"(\s)*(?<function>" + functionsList + @")(\s)*[(]{1}", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        // Commas are accepted only as argument separators. When no sum/avg/min/max/truncate call
        // is present, or when any column function is present, a comma anywhere fails the whole
        // formula: '1,5+2' returns Error, while 'sum(1,5)' passes this check.
        if ((methodMatches2.Count == 0) || (methodMatches1.Count > 0))
        {
          if (expression.Contains(","))
          {
            throw new Common.FunctionNotDefinedException("Comma is used without defining a function");
          }
        }
        #endregion


        // Parameters are replaced before anything else, because the later steps only understand
        // numbers, operators and the known function names.
        IList<String> Params = ExtractParamaterNames(expression);
        foreach(String param in Params) {
            // A ${...} name is the exact matched text, so a plain string replace is enough. Each
            // resolved value first passes ValidateNumericParam, so a non-numeric value ends the
            // evaluation with Error.
            if (param[0].Equals('$')) 
            {
                expression = expression.Replace(param, ValidateNumericParam(parameterResolver(param).ToString()));
            } 
            else 
            {
                // Legacy names are matched case-insensitively with optional inner whitespace,
                // after escaping regex characters in the name. The value is padded with spaces so
                // it cannot fuse with neighbouring tokens. The resolver is called even when an
                // earlier replacement has already removed every occurrence of the name.
                expression = Regex.Replace(expression, @"(?<function>{((\s)*" + FormatRegExpSpecialChars(param) + @"(\s)*)?})", @" " + ValidateNumericParam(parameterResolver(param).ToString()) + @" ", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
            }

        }
        


        #region Ensure that the paranthesis are balanced. 
        // Only the counts are compared, so a misordered pair such as ')1(' passes here.
        // ParseExpression reports it later, when a '(' is left on its stack.
        if (Regex.Matches(expression, @"\(").Count != Regex.Matches(expression, @"\)").Count)
        {
          throw new Common.CalculationEngineException("Unbalanced parenthesis");
        }
        #endregion
        // Function calls must become numbers before parsing, because ParseExpression has no case
        // for these names and drops unknown words. The nested parses that
        // ProcessMultiParamFunction runs for non-numeric arguments also use the shared queue, so
        // expansion has to finish before the final ParseExpression.
        expression = ProcessMultiParamFunction(expression);
        ParseExpression(expression);
        // The double is formatted with the current culture, so the decimal separator of the
        // returned text follows the thread's culture.
        return Evaluate().ToString();
      }
      catch (CalculationEngineException ex)
      {
        return ex.Message;
      }
      catch (InvalidCastException)
      {
        ;
      }
      catch (InvalidParamaterValueException)
      {
        ;
      }
      catch (FunctionNotDefinedException)
      {

      }
      // Reached only from the three catch blocks above, because the try returns and the first
      // catch returns.
      return "Error";
    }


    #endregion

    #region private methods
    private string FormatRegExpSpecialChars(string name)
    {
        // The backslash is escaped first so the backslashes added for * + - / are not doubled
        // again. Lowercasing is harmless because the caller matches with IgnoreCase.
        string tmp =  name.Replace(@"\", @"\\").ToLowerInvariant();
        tmp = tmp.Replace(@"*", @"\*").ToLowerInvariant();
        tmp = tmp.Replace(@"+", @"\+").ToLowerInvariant();
        tmp = tmp.Replace(@"-", @"\-").ToLowerInvariant();
        tmp = tmp.Replace(@"/", @"\/").ToLowerInvariant();

        return tmp;
    }

    private string ValidateNumericParam(String param)
    {
      // Accepts any NumberStyles form in the invariant culture and re-serializes the value
      // invariantly, so ' 1e3 ' becomes '1000'. A large value comes back in exponent form such as
      // '1E+20', which ConvertToPowerFormat later rewrites as '1*10^20'.
      double number = 0;
      if (double.TryParse(param, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
      {
        return number.ToString(CultureInfo.InvariantCulture);
      }
      // A value that does not parse is logged and then raised as InvalidParamaterValueException,
      // which the public Evaluate turns into Error.
      Log worker = new Log("CalculationEngine");
      worker.Error(String.Format("[{0}] is not a valid numeric value!", param));
      throw new InvalidParamaterValueException(String.Format("{0} is not a valid numeric value!", param));
    }
    private String ProcessMultiParamFunction(String expression)
    {
      // Rewrites each sum/avg/min/max/truncate call into its numeric result; text with no such
      // call comes back unchanged.
      MatchCollection methodMatches = Regex.Matches(expression, @"(\s)*(?<function>" + functionsList + @")(\s)*[(]{1}", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
      if (methodMatches.Count == 0)
        return expression;
      #region Convert the multi parameter functions to single parameter type
      // Matches are handled from last to first, so rewriting text further right does not shift the
      // start index of matches to its left.
      for (int i = methodMatches.Count - 1; i >= 0; i--)
      {
        // Stops once an index lies beyond the string, which earlier replacements may have
        // shortened.
        if (methodMatches[i].Index > expression.Length)
          break;
        // Each match ends with '(', so this finds that call's own parenthesis, and
        // GetRightParenthesisIndex then finds its partner.
        int LeftParenthesisIndex = expression.IndexOf('(', methodMatches[i].Index);
        if (LeftParenthesisIndex == -1) break;
        int RightParenthesisIndex = GetRightParenthesisIndex(expression, LeftParenthesisIndex);
        // functionString runs from the match start, which may include leading whitespace, through
        // the closing parenthesis, e.g. 'max(2,3)'.
        String functionString = expression.Substring(methodMatches[i].Index, (RightParenthesisIndex - methodMatches[i].Index + 1));
        string function = methodMatches[i].Groups["function"].Value.Trim();

        // Removing the name and taking the text between the first '(' and the last ')' leaves the
        // argument list; 'max(2,(3))' gives '2,(3)'.
        String operand = functionString.Replace(function, String.Empty);
        operand = operand.Substring(operand.IndexOf('(') + 1, operand.LastIndexOf(')') - operand.IndexOf('(') - 1);
        //The parameters could also contain functions
        operand = ProcessMultiParamFunction(operand);
        // Each argument becomes one value. For 'sum(1, max(2,3))' the later max match is collapsed
        // first, giving 'sum(1, 3)', and the sum then gives 4.
        IList<double> values = GetParamaters(operand);

        // A call whose argument list yields no values is left in the text untouched.
        if (values.Count > 0 && functionString != operand)
        {
          double result = 0;
          switch (function.ToLower())
          {
            case "sum":
              foreach (double value in values)
                result = result + value;
              break;
            case "avg":
              foreach (double value in values)
                result = result + value;
              // The sum is divided by the count, which is at least 1 here; avg(1,2,6) gives 3.
              result = result / values.Count;
              break;
            case "min":
              // Seeding min with double.MaxValue, and max below with double.MinValue (the most
              // negative double), lets the first argument replace the seed.
              result = double.MaxValue;
              foreach (double value in values)
                if (result > value)
                  result = value;
              break;
            case "max":
              result = double.MinValue;
              foreach (double value in values)
                if (result < value)
                  result = value;
              break;
            case "truncate":
              // truncate needs a value and a digit count. It cuts the digits after the count, so
              // truncate(2.567,1) gives 2.5. With one argument the result stays 0.
              if (values.Count > 1)
              {
                // The digit count goes through Convert.ToInt32, which rounds to the nearest
                // integer with halves to even. The cut is done in decimal and Math.Truncate moves
                // toward zero, so truncate(-2.567,2) gives -2.56.
                decimal scale = (decimal)Math.Pow(10, Convert.ToInt32(values[1]));
                result = (double)(Math.Truncate((decimal)values[0] * scale) / scale);
              }
              break;
          }
          // Every occurrence of the same call text is replaced with the result, formatted in the
          // invariant culture.
          expression = expression.Replace(functionString, result.ToString(CultureInfo.InvariantCulture));
        }
      }
      #endregion

      return expression;
    }

    /// <summary>
    /// Retrieves and returns the right parenthesis suitable for the left parenthesis. 
    /// First left parenthesis after the index is assumed to be the left paranthesis in question.
    /// </summary>
    /// <param name="expression"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private int GetRightParenthesisIndex(String expression, int index)
    {
      // The '(' at index is counted as already open. The loop steps forward counting '(' and ')'
      // and stops on the ')' that brings the counts level, returning its index; in 'max(2,(3))'
      // with index 3 the result is 9. The loop reads expression[index] after incrementing, so a
      // matching ')' must exist after index.
      Stack openParam = new Stack();
      Stack closeParam = new Stack();
      openParam.Push("(");
      while (index < expression.Length && (openParam.Count != closeParam.Count))
      {
        index++;
        if (expression[index] == '(')
          openParam.Push("(");
        if (expression[index] == ')')
          closeParam.Push(")");
      }
      return index;
    }
    private IList<double> GetParamaters(string expression, IDictionary testResults)
    {
      IList<double> values = new List<double>();
      // The key is the text between the first '{' and the last '}', so '{cpu}' gives 'cpu'. The
      // operand must contain both braces in that order.
      String testName = expression.Substring(expression.IndexOf('{') + 1, expression.LastIndexOf('}') - expression.IndexOf('{') - 1);
      // Only an entry whose value is a Dictionary<string, string> counts. Any other case gives an
      // empty list, which leaves the column call unexpanded.
      if (testResults.Contains(testName) && testResults[testName] is Dictionary<string, string>)
      {
        double result;
        foreach (var testResult in ((Dictionary<string, string>)testResults[testName]).Values)
          if (double.TryParse(testResult.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out result))
            values.Add(result);
      }
      return values;

    }
    public String ParseColumnFunctions(String formula, IDictionary testResults)
    {
      // Uses the same last-to-first rewrite as ProcessMultiParamFunction, but for the column
      // aggregates and without recursing into arguments. Evaluate does not call this method, and
      // it rejects commas when a column function is present.
      MatchCollection methodMatches = Regex.Matches(formula, @"(\s)*(?<function>columnavg|columnsum|columnmin|columnmax)(\s)*[(]{1}", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
      if (methodMatches.Count == 0)
        return formula;
      for (int i = methodMatches.Count - 1; i >= 0; i--)
      {
        if (methodMatches[i].Index > formula.Length)
          break;
        int LeftParenthesisIndex = formula.IndexOf('(', methodMatches[i].Index);
        if (LeftParenthesisIndex == -1) break;
        int RightParenthesisIndex = GetRightParenthesisIndex(formula, LeftParenthesisIndex);
        String functionString = formula.Substring(methodMatches[i].Index, (RightParenthesisIndex - methodMatches[i].Index + 1));
        string function = methodMatches[i].Groups["function"].Value.Trim();

        String operand = functionString.Replace(function, String.Empty);
        operand = operand.Substring(operand.IndexOf('(') + 1, operand.LastIndexOf(')') - operand.IndexOf('(') - 1);
        // Arguments are not split on commas: the whole operand names a single column in
        // testResults.
        IList<double> values = GetParamaters(operand, testResults);

        if (values.Count > 0 && functionString != operand)
        {
          double result = 0;
          switch (function.ToLower())
          {
            case "columnsum":
              foreach (double value in values)
                result = result + value;
              break;
            case "columnavg":
              foreach (double value in values)
                result = result + value;
              result = result / values.Count;
              break;
            case "columnmin":
              result = double.MaxValue;
              foreach (double value in values)
                if (result > value)
                  result = value;
              break;
            case "columnmax":
              result = double.MinValue;
              foreach (double value in values)
                if (result < value)
                  result = value;
              break;
          }

          // The result is formatted in the current culture and any ',' becomes '.'. In a culture
          // with a decimal comma, 2,5 therefore becomes '2.5', which Evaluate's comma check
          // accepts.
          formula = formula.Replace(functionString, result.ToString().Replace(',', '.'));
        }
      }


      return formula;
    }
    private IList<double> GetParamaters(string expression)
    {
      IList<double> values = new List<double>();
      String tmp = expression.Trim();
      // Splits on commas only and drops empty pieces, so 'sum(1,,2)' has two arguments. Each piece
      // either parses directly (NumberStyles.Any allows surrounding spaces) or is evaluated as a
      // formula of its own, so '2*3' becomes 6.
      string[] operands = tmp.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
      foreach (string operand in operands)
      {
        double result;
        if (double.TryParse(operand, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
          values.Add(result);
        else
        {
          // This nested parse overwrites output, ops and the snapshots without restoring them; the
          // outer ParseExpression runs after all expansion and sets them again. A
          // CalculationEngineException here propagates to the public Evaluate's catch.
          ParseExpression(operand);
          values.Add(Convert.ToDouble(Evaluate()));

        }
      }

      return values;
    }

    /// <summary>
    /// takes the number converted into foromula string and puts it in the power format 
    /// epect(+ or -)placevalue. Example: 1e+9 gets changed to 1*10^9
    /// </summary>
    /// <param name="formulaString"></param>
    /// <returns>the number string in power or exponenent format</returns>
    private string ConvertToPowerFormat(string formulaString)
    {
      // Lowercases the text, strips every space, wraps each decimal number in parentheses, then
      // rewrites exponent notation as '*10^'. For example, '3/1.5e+2' becomes '3/(1.5*10^2)',
      // which evaluates to 0.02 because the wrapping keeps the rewritten number a single operand.
      int i = 0;
      List<String> PlaceValuePlus = new List<String>();
      List<String> PlaceValueMinus = new List<String>();

      formulaString = formulaString.ToLowerInvariant();

      formulaString = formulaString.Replace(" ", "");

      // convert to format (number) operator (number)
      formulaString = Regex.Replace(formulaString, @"(?<number>(\d+((\.|,)\d+)(e(\+|\-)\d+)*))", "(${number})");

      // The loop runs from the second to the next-to-last character, so i - 1 and i + 1 are always
      // valid indexes. Each entry is the digit before 'e', the 'e' and the sign, e.g. '5e+', and
      // entries are collected before any replacement.
      for (i = 1; i < formulaString.Length - 1; i++)
      {
        if ((formulaString[i].Equals('e')) && (Char.IsDigit(formulaString[i - 1])))
        {
          if (formulaString[i + 1].Equals('+') || formulaString[i + 1].Equals('-'))
          {
            if (formulaString[i + 1].Equals('+'))
            {
              if (!PlaceValuePlus.Contains(formulaString.Substring(i - 1, 3)))
              {
                PlaceValuePlus.Add(formulaString.Substring(i - 1, 3));
              }
            }
            else
            {
              if (formulaString[i + 1].Equals('-'))
              {
                if (!PlaceValuePlus.Contains(formulaString.Substring(i - 1, 3)))
                {
                  PlaceValueMinus.Add(formulaString.Substring(i - 1, 3));
                }
              }
            }
          }
        }
      }

      // Each collected triple is replaced everywhere it occurs, so '1e+20' becomes '1*10^20'.
      foreach (string point in PlaceValuePlus)
      {
        formulaString = formulaString.Replace(point, point[0] + "*10^");
      }

      foreach (string point in PlaceValueMinus)
      {
        // A negative exponent keeps its sign: '2e-3' becomes '2*10^-3'. The tokenizer turns that
        // minus into '~', giving '2 10 3 ~ ^ *' = 0.002.
        formulaString = formulaString.Replace(point, point[0] + "*10^-");
      }

      return formulaString.ToString();
    }

    #endregion

    #region expression parsing

    /// <summary>
    /// Parses the expression into array of tokens and performs shunting yard algorithm to 
    /// convert it to postifix notation. 
    /// </summary>
    /// <param name="expression">The expression.</param>
    private void ParseExpression(String expression)
    {
      // A fresh queue and stack are created per call. Evaluate() reads output afterwards, so
      // nothing may parse again between this call and that read.
      output = new Queue();
      ops = new Stack();
      // Records the text as received, before the power-format rewrite.
      _originalExpression = expression;

      //making the operator in power notation and document the transition
      expression = ConvertToPowerFormat(expression);

      string workingString = expression.ToLower();

      //regularize numbers  (add spaces around them)
      workingString = Regex.Replace(workingString, @"(?<number>\d+((\.|,)\d+)?)", " ${number} ");

      // (add spaces around each of these operators:  +-/*()^ )
      workingString = Regex.Replace(workingString, @"(?<ops>[+\-*/^()])", " ${ops} ");

      //change functions to single character tokens and add spaces around them
      workingString = Regex.Replace(workingString, @"(?<function>(sqrt|CtoF|FtoC|XtoKilo|XtoMega|XtoGiga|XtoTera|KilotoMega|KilotoGiga|KilotoTera|MegatoKilo|MegatoGiga|MegatoTera|GigatoKilo|GigatoMega|GigatoTera|TeratoKilo|TeratoMega|TeratoGiga))", " ${function} ");

      workingString = Regex.Replace(workingString, @"\s+", " ").Trim();

      //parse words 
      //find binary minus signs and change them to MINUS
      workingString = Regex.Replace(workingString, "-", "MINUS");

      //restore minus signs after numbers or ) by performing a regular expression search and replace. 
      workingString = Regex.Replace(workingString, @"(?<number>(pi|e|\)+|(\d+(\.\d+)?)))\s+MINUS", "${number} -");

      //change any remaining MINUS to unary minus UM
      workingString = Regex.Replace(workingString, "MINUS", "~");

      _transitionExpression = workingString;
      // Splitting on single spaces works because whitespace was collapsed and trimmed above. An
      // empty formula yields one empty word that matches no case, and it ends in 'Evaluation
      // error'.
      String[] words = workingString.Split(" ".ToCharArray());

      //parse tokens

      double number;
      // Numbers go straight to output, while operators wait on ops until precedence or a ')'
      // releases them. Words with no case, such as pi or unknown names, are dropped without an
      // error.
      for (int i = 0; i < words.Length; i++)
      {
        Token token = new Token(words[i], ETokenType.None);

        //see if the string parses to a number
        if (double.TryParse(words[i], NumberStyles.Any, CultureInfo.InvariantCulture, out number))
        {
          token.Type = ETokenType.Number;
          output.Enqueue(token);
        }
        else
        {
          //it's not a number, determine which operator we've matched
          switch (words[i])
          {
            case "+":
              token.Type = ETokenType.Plus;
              // '+' and '-' have the lowest precedence and are left-associative. They first
              // release every waiting operator down to a '(' or a function, so '5-2+1' becomes '5
              // 2 - 1 +' = 4.
              while (ops.Count > 0)
              {
                Token operator1 = (Token)ops.Peek();
                if (IsOperatorToken(operator1.Type))
                {
                  output.Enqueue(ops.Pop());
                }
                else break;
              }
              ops.Push(token);
              break;
            case "-":
              token.Type = ETokenType.Minus;
              while (ops.Count > 0)
              {
                Token operator1 = (Token)ops.Peek();
                if (IsOperatorToken(operator1.Type))
                {
                  output.Enqueue(ops.Pop());
                }
                else break;
              }
              ops.Push(token);
              break;
            case "*":
              token.Type = ETokenType.Multiply;

              while (ops.Count > 0)
              {
                Token operator1 = (Token)ops.Peek();
                // '*' and '/' release a waiting *, /, ^ or ~ but stop at + or -, which gives them
                // higher precedence than addition: '1+2*3' becomes '1 2 3 * +' = 7.
                if (operator1.Type == ETokenType.Plus || operator1.Type == ETokenType.Minus) break;
                if (IsOperatorToken(operator1.Type))
                {
                  output.Enqueue(ops.Pop());
                }
                else break;
              }
              ops.Push(token);
              break;
            case "/":
              token.Type = ETokenType.Divide;
              while (ops.Count > 0)
              {
                Token operator1 = (Token)ops.Peek();
                if (operator1.Type == ETokenType.Plus || operator1.Type == ETokenType.Minus) break;
                if (IsOperatorToken(operator1.Type))
                {
                  output.Enqueue(ops.Pop());
                }
                else break;
              }
              ops.Push(token);
              break;
            case "~":
              // Unary minus is pushed without releasing anything, so it binds looser than a
              // following ^: '-2^2' becomes '2 2 ^ ~' = -4, while '-2*3' becomes '2 ~ 3 *' = -6.
              token.Type = ETokenType.UnaryMinus;
              ops.Push(token);
              break;
            case "^":
              // '^' also pushes without releasing, which makes it right-associative: '2^3^2'
              // becomes '2 3 2 ^ ^' = 512.
              token.Type = ETokenType.Power;
              ops.Push(token);
              break;
            case "(":
              token.Type = ETokenType.LeftParenthesis;
              ops.Push(token);
              break;
            case ")":
              token.Type = ETokenType.RightParenthesis;
              // A ')' releases operators down to the matching '(' and discards the '('. If a
              // function sits beneath it, that is released too, so 'sqrt(9)+1' becomes '9 sqrt 1
              // +' = 4. A ')' met with an empty stack is ignored.
              if (ops.Count > 0)
              {
                while (ops.Count > 0)
                {
                  Token operator1 = (Token)ops.Peek();
                  if (operator1.Type == ETokenType.LeftParenthesis)
                  {
                    break;
                  }
                  output.Enqueue(ops.Pop());
                }
                if (ops.Count > 0)
                {
                  ops.Pop();
                  if (ops.Count > 0)
                  {
                    Token functionToken = (Token)ops.Peek();
                    if (IsFunctionToken(functionToken.Type))
                    {
                      output.Enqueue(ops.Pop());
                    }
                  }
                }
                else
                  throw new CalculationEngineException("Unbalanced parenthesis");
              }
              break;
            case "sqrt":
              // Functions leave the stack only at a closing ')' or at the end, so without
              // parentheses they apply to everything after them: 'sqrt 4 + 5' gives 3, not 7.
              token.Type = ETokenType.SquareRoot;
              ops.Push(token);
              break;
            case "ctof":
              token.Type = ETokenType.CelsiusToFahrenheit;
              ops.Push(token);
              break;
            case "ftoc":
              token.Type = ETokenType.FahrenheitToCelsius;
              ops.Push(token);
              break;
            case "xtokilo":
              token.Type = ETokenType.XtoKilo;
              ops.Push(token);
              break;
            case "xtomega":
              token.Type = ETokenType.XtoMega;
              ops.Push(token);
              break;
            case "xtogiga":
              token.Type = ETokenType.XtoGiga;
              ops.Push(token);
              break;
            case "xtotera":
              token.Type = ETokenType.XtoTera;
              ops.Push(token);
              break;
            case "kilotomega":
              token.Type = ETokenType.KiloToMega;
              ops.Push(token);
              break;
            case "kilotogiga":
              token.Type = ETokenType.KiloToGiga;
              ops.Push(token);
              break;
            case "kilototera":
              token.Type = ETokenType.KiloToTera;
              ops.Push(token);
              break;
            case "megatokilo":
              token.Type = ETokenType.MegaToKilo;
              ops.Push(token);
              break;
            case "megatogiga":
              token.Type = ETokenType.MegaToGiga;
              ops.Push(token);
              break;
            case "megatotera":
              token.Type = ETokenType.MegaToTera;
              ops.Push(token);
              break;
            case "gigatokilo":
              token.Type = ETokenType.GigaToKilo;
              ops.Push(token);
              break;
            case "gigatomega":
              token.Type = ETokenType.GigaToMega;
              ops.Push(token);
              break;
            case "gigatotera":
              token.Type = ETokenType.GigaToTera;
              ops.Push(token);
              break;
            case "teratokilo":
              token.Type = ETokenType.TeraToKilo;
              ops.Push(token);
              break;
            case "teratomega":
              token.Type = ETokenType.TeraToMega;
              ops.Push(token);
              break;
            case "teratogiga":
              token.Type = ETokenType.TeraToGiga;
              ops.Push(token);
              break;

          }
        }
      }
      // Any '(' still waiting at the end was never closed.
      while (ops.Count > 0)
      {
        Token operator1 = (Token)ops.Pop();
        if (operator1.Type == ETokenType.LeftParenthesis) throw new CalculationEngineException("Unbalanced parenthesis");
        output.Enqueue(operator1);
      }
      _postfixExpression = String.Empty;
      foreach (object obj in output)
      {
        Token token = ((Token)obj);
        this._postfixExpression += String.Format("{0} ", token.Value);
      }
    }
    #endregion
    #region evaluation

    /// <summary>
    /// Evaluates the postfix expression and returns the result value.
    /// </summary>
    /// <returns></returns>
    private object Evaluate()
    {
      // Numbers push a value, binary operators pop two values and push one, and unary operators
      // replace the top value.
      Stack operands = new Stack();

      Double value = 0;
      Double operandTop = 0;

      foreach (object obj in output)
      {
        Token token = (Token)obj;
        switch (token.Type)
        {
          case ETokenType.Number:
            // Swapping ',' for '.' lets a number token written with a decimal comma be read as a
            // decimal value under the invariant culture.
            operands.Push(Double.Parse(token.Value.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture));
            break;
          case ETokenType.Plus:
          case ETokenType.Minus:
          case ETokenType.Multiply:
          case ETokenType.Divide:
          case ETokenType.Power:
            if (operands.Count >= 2)
            {
              // operandTop is the right-hand operand, so '5 2 -' computes 5 - 2.
              operandTop = (Double)operands.Pop();
              value = (Double)operands.Pop();
              operands.Push(PerformOperation(token.Type, value, operandTop));
            }
            else
            {
              throw new CalculationEngineException("Evaluation error");
            }
            break;
          case ETokenType.SquareRoot:
          case ETokenType.CelsiusToFahrenheit:
          case ETokenType.FahrenheitToCelsius:
          case ETokenType.UnaryMinus:
          case ETokenType.XtoKilo:
          case ETokenType.XtoMega:
          case ETokenType.XtoGiga:
          case ETokenType.XtoTera:
          case ETokenType.KiloToMega:
          case ETokenType.KiloToGiga:
          case ETokenType.KiloToTera:
          case ETokenType.MegaToKilo:
          case ETokenType.MegaToGiga:
          case ETokenType.MegaToTera:
          case ETokenType.GigaToKilo:
          case ETokenType.GigaToMega:
          case ETokenType.GigaToTera:
          case ETokenType.TeraToKilo:
          case ETokenType.TeraToMega:
          case ETokenType.TeraToGiga:
            if (operands.Count >= 1)
            {
              value = (Double)operands.Pop();
              operands.Push(PerformOperation(token.Type, value));
            }
            else
            {
              throw new CalculationEngineException("Evaluation error");
            }
            break;
        }
      }

      // Exactly one value must remain. An empty formula, or two numbers with no operator between
      // them, gives 'Evaluation error'.
      if (operands.Count == 1)
      {
        object result = operands.Pop();
        if (result is String)
          return result;
        else
          return (Double)result;
      }
      else
        throw new CalculationEngineException("Evaluation error");
    }

    /// <summary>
    /// Performs the operation with the specified op2
    /// </summary>
    /// <param name="tokenType">Type of the token.</param>
    /// <param name="op">The op.</param>
    /// <returns></returns>
    private Double PerformOperation(ETokenType tokenType, Double op)
    {
      // CtoF computes 1.8x+32 and FtoC computes (x-32)*0.5555555555555556, so 0 becomes 32 and 32
      // becomes 0. The unit conversions multiply or divide by the 1024 power matching the number
      // of steps between units; GigaToKilo multiplies by 1024*1024, so 2 becomes 2097152.
      if (tokenType == ETokenType.UnaryMinus)
        return (-op);
      else if (tokenType == ETokenType.SquareRoot)
        return Math.Sqrt(op);
      else if (tokenType == ETokenType.CelsiusToFahrenheit)
        return (1.8 * op) + 32;
      else if (tokenType == ETokenType.FahrenheitToCelsius)
        return (0.5555555555555556) * (op - 32);

      else if (tokenType == ETokenType.XtoKilo)
        return (op / kilobyte);
      else if (tokenType == ETokenType.XtoMega)
        return (op / megabyte);
      else if (tokenType == ETokenType.XtoGiga)
        return (op / gigabyte);
      else if (tokenType == ETokenType.XtoTera)
        return (op / terabyte);

      else if (tokenType == ETokenType.KiloToMega)
        return (op / kilobyte);
      else if (tokenType == ETokenType.KiloToGiga)
        return (op / megabyte);
      else if (tokenType == ETokenType.KiloToTera)
        return (op / gigabyte);

      else if (tokenType == ETokenType.MegaToKilo)
        return (op * kilobyte);
      else if (tokenType == ETokenType.MegaToGiga)
        return (op / kilobyte);
      else if (tokenType == ETokenType.MegaToTera)
        return (op / megabyte);

      else if (tokenType == ETokenType.GigaToKilo)
        return (op * megabyte);
      else if (tokenType == ETokenType.GigaToMega)
        return (op * kilobyte);
      else if (tokenType == ETokenType.GigaToTera)
        return (op / kilobyte);

      else if (tokenType == ETokenType.TeraToKilo)
        return (op * gigabyte);
      else if (tokenType == ETokenType.TeraToMega)
        return (op * megabyte);
      else if (tokenType == ETokenType.TeraToGiga)
        return (op * kilobyte);

      // Reached only for a type not listed above; Evaluate() routes only the listed unary types
      // here.
      throw new CalculationEngineException(new NotImplementedException("The operation " + tokenType.ToString() + " is not implemented"));

    }

    /// <summary>
    /// Performs the operation with the specified op1 and op2
    /// </summary>
    /// <param name="tokenType">Type of the token.</param>
    /// <param name="op1">The op1.</param>
    /// <param name="op2">The op2.</param>
    /// <returns></returns>
    private Double PerformOperation(ETokenType tokenType, Double op1, Double op2)
    {
      // Division by zero yields an infinity or NaN rather than throwing, since these are double
      // operations.
      if (tokenType == ETokenType.Plus)
        return (op1 + op2);
      else if (tokenType == ETokenType.Minus)
        return (op1 - op2);
      else if (tokenType == ETokenType.Multiply)
        return (op1 * op2);
      else if (tokenType == ETokenType.Divide)
        return (op1 / op2);
      else if (tokenType == ETokenType.Power)
        return (Math.Pow(op1, op2));
      throw new CalculationEngineException(new NotImplementedException("The operation " + tokenType.ToString() + " is not implemented"));
    }

    #endregion

    #region private methods

    /// <summary>
    /// Determines whether the specified type is operator token.
    /// </summary>
    /// <param name="type"></param>
    /// <returns>
    /// 	<c>true</c> if the specified type is operator token; otherwise, <c>false</c>.
    /// </returns>
    private bool IsOperatorToken(ETokenType type)
    {
      // Lists the types that '+', '-', '*' or '/' may release from the stack. LeftParenthesis and
      // the function types are absent, which is what stops those releases.
      bool bRetval = false;

      switch (type)
      {
        case ETokenType.Plus:
        case ETokenType.Minus:
        case ETokenType.Multiply:
        case ETokenType.Divide:
        case ETokenType.Power:
        case ETokenType.UnaryMinus:
          bRetval = true;
          break;
        default:
          bRetval = false;
          break;
      }

      return bRetval;
    }

    /// <summary>
    /// Determines whether the specified type is function token.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>
    /// 	<c>true</c> if the specified type is function token; otherwise, <c>false</c>.
    /// </returns>
    private bool IsFunctionToken(ETokenType type)
    {
      // Covers sqrt, the two temperature conversions and all unit conversions. When a ')' has
      // removed its '(', a token of one of these types on top is moved to output, applying the
      // function to the bracketed group.
      bool bRetval = false;

      switch (type)
      {
        case ETokenType.SquareRoot:
        case ETokenType.CelsiusToFahrenheit:
        case ETokenType.FahrenheitToCelsius:

        case ETokenType.XtoKilo:
        case ETokenType.XtoMega:
        case ETokenType.XtoGiga:
        case ETokenType.XtoTera:

        case ETokenType.KiloToMega:
        case ETokenType.KiloToGiga:
        case ETokenType.KiloToTera:

        case ETokenType.MegaToKilo:
        case ETokenType.MegaToGiga:
        case ETokenType.MegaToTera:

        case ETokenType.GigaToKilo:
        case ETokenType.GigaToMega:
        case ETokenType.GigaToTera:

        case ETokenType.TeraToKilo:
        case ETokenType.TeraToMega:
        case ETokenType.TeraToGiga:
          bRetval = true;
          break;
        default:
          bRetval = false;
          break;
      }

      return bRetval;
    }

    #endregion

    #region private types

    /// <summary>
    /// Type of the token being used
    /// </summary>
    private enum ETokenType { None, Number, Plus, Minus, Multiply, Divide, Power, SquareRoot, 
    /// <summary>
    /// None marks a word before classification, and a word left as None is never queued.
    /// LeftParenthesis and RightParenthesis tokens never reach the output queue either.
    /// </summary>
    CelsiusToFahrenheit, FahrenheitToCelsius, UnaryMinus, LeftParenthesis, RightParenthesis,
    XtoKilo, XtoMega, XtoGiga, XtoTera, 
    KiloToMega, KiloToGiga, KiloToTera, 
    MegaToKilo, MegaToGiga, MegaToTera, 
    GigaToKilo, GigaToMega, GigaToTera, 
    TeraToKilo, TeraToMega, TeraToGiga
    };

    /// <summary>
    /// Represents any token used in postfix notation
    /// </summary>
    private class Token
    {
      /// <summary>
      /// Value of the token
      /// </summary>
      public String Value;

      /// <summary>
      /// Type of the token
      /// </summary>
      public ETokenType Type;

      /// <summary>
      /// Initializes a new instance of the <see cref="Token"/> class.
      /// </summary>
      /// <param name="value">The value.</param>
      /// <param name="type">The type.</param>
      public Token(String value, ETokenType type)
      {
        // Value keeps the word text, which PostfixExpression shows and Evaluate() parses for
        // Number tokens.
        Value = value;
        Type = type;
      }

    }
    #endregion
  }
}
