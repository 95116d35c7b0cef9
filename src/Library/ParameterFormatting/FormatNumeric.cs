using System;

namespace Library.ParameterFormatting
{
  /// <summary>
  /// Converts a number to a string based upon its settings
  /// </summary>
  public class FormatNumeric
  {
    /// <summary>
    /// These are the different types of signs to display
    /// in the numerical string
    /// </summary>
    public enum PrintSigns
    {
      /// <summary>
      /// Sign is not displayed out
      /// </summary>
      None = 0,
      /// <summary>
      /// A sign is shown in both postive and negative numbers
      /// </summary>
      PositiveAndNegative,                
      /// <summary>
      /// A sign will only be shown for a positive numbers
      /// </summary>
      PositiveOnly,      
      /// <summary>
      /// A sign will only be shown for a negative numbers
      /// </summary>
      NegativeOnly         
    };
    /// <summary>
    /// Indicates the type of thousands seperator to display
    /// </summary>
    public enum ThousandsSeperators
    {
      /// <summary>
      /// No seperator is displayed
      /// </summary>
      None = 0,
      /// <summary>
      /// Space will be used for a separator
      /// </summary>
      Space,             
      /// <summary>
      /// Comma will be used for a separtor
      /// </summary>
      Comma              
    };

    /// <summary>
    /// Default class constructor
    /// </summary>
    public FormatNumeric()
    {
      PrintSign = PrintSigns.NegativeOnly;                // print sign for only negative valued numbers
      SignificantDigitsOnly = true;                       // display only significant digits
      DecimalPlaces = 9;                                  // 9 digits after the decimal point
      FractionalThousandsSeperator = ThousandsSeperators.None;
      IntegralThousandsSeperator = ThousandsSeperators.Comma;
    } // FormatNumeric

    /// <summary>
    /// Indicates if the sign of the value will be attached to the
    /// number string or not, and for what values
    /// </summary>
    public PrintSigns PrintSign;
    
    /// <summary>
    /// TRUE indicates that only significant digits will be displayed
    /// </summary>
    public bool SignificantDigitsOnly;

    /// <summary>
    /// Number of decimal places to display right of decimal point
    /// </summary>
    public int DecimalPlaces;

    /// <summary>
    /// The character to use as a "thousands" seperator
    /// </summary>
    public ThousandsSeperators FractionalThousandsSeperator;

    /// <summary>
    /// The character to use as a "thousands" seperator
    /// </summary>
    public ThousandsSeperators IntegralThousandsSeperator;

    private string GetSeperatorString(ThousandsSeperators Seperator)
    {
      string SeperatorString = "";

      switch (Seperator)              // ----- determine seperator character
      {
        case ThousandsSeperators.Comma:
          SeperatorString = ",";             // use comma to seperator thousands
          break;
        case ThousandsSeperators.Space:
          SeperatorString = " ";             // use space to seperator thousands
          break;
        case ThousandsSeperators.None:
          break;
      } // switch

      return SeperatorString;

    } // GetSeperatorString

    private string FractionalToString(ref double MultipliedValue)
    {
      string ResultString = "";           // initialize result
      int Digit = 0;                      // a single 10s place of the number
      bool SignificantDigitShown = false; // initialize flag
      int Integral_3_Digits;

      // The Value was set (somewhere above here) a certain number of decial
      // places too high. The original rational double was multiplied by
      // 10 to the power of the number of decimal places to display and round
      // (1.234 * 10 ^ 2) = 123.4
      // That number would be converted to a string here is this local procedure

      Integral_3_Digits = DecimalPlaces % 3;                 // number of "thousands digits" in the integral
      // The counter starts offset so that separators line up in groups of three counted from the
      // decimal point, even though digits are read from the last place back; with 4 places it
      // starts at 2, so 1234 prints as 123 4 with a space separator.
      if (Integral_3_Digits != 0)                             // ---   and the fractionals
      {                                                      //  ^      |
        Integral_3_Digits = 3 - Integral_3_Digits;           //   \_____|
      } // if

      for (int Index = 0; Index < DecimalPlaces; Index++)    // ----- ticker through remaining digits
      {                                                      //       in the fractional part
        // Digits are read from the least significant decimal place first, so each new digit is
        // prepended to the result.
        Digit = (int)(MultipliedValue % 10);
        MultipliedValue = MultipliedValue / 10;
        if (3 == Integral_3_Digits)                          // ----- if at "thousands" place
        {
          // No separator goes before the first significant digit, which replaces the result.
          if (ThousandsSeperators.None != FractionalThousandsSeperator && (!SignificantDigitsOnly || SignificantDigitShown))   // if needed, add the separator
          {
            ResultString = GetSeperatorString(FractionalThousandsSeperator) + ResultString;
          } // if
          Integral_3_Digits = 0;                             // clear the counter
        } // if
        // Before the first nonzero digit from the right, trailing zeros are skipped, so 1.500 with
        // 3 places shows ".5"; a value whose fraction is all zeros produces an empty string and no
        // decimal point.
        if (SignificantDigitsOnly && !SignificantDigitShown)          // in significat digit style?
        {
          if (0 != Digit)                                     // 1st digit 10s place is significat...
          {
            SignificantDigitShown = true;                     // indicate now showing significant digits
            // This assignment replaces rather than prepends, which is only correct because nothing
            // has been added to the result before the first nonzero digit.
            ResultString = Digit.ToString();                  // default is not to add leading zeros
          } // if
          Integral_3_Digits++;                                // count digits in "thousands" decade
        }
        else                                                  // ----- in tolerance style
        {
          ResultString = Digit.ToString() + ResultString;     // convert rational double to string
          Integral_3_Digits++;                                // count digits in "thousands" decade
        }
      }

      // The decimal point is added only when at least one fractional digit survived, so with zero
      // decimal places or all-zero trailing digits the result is an integer string.
      if (ResultString.Length != 0)
        ResultString = "." + ResultString;

     return ResultString;
    } // FractionalToString

    private string IntegralToString(double Integral)
    {
      string ResultString = "";           // intialize result
      int Thousandsdigits = 0;
      double DoubleValue = System.Math.Abs(Integral);
      long Digit;

      // Is the number less than one? If so, there are no integral digits to process

      if (DoubleValue < 1)
      {
        // Magnitudes below one still show a single "0" before any decimal point.
        return "0";
      } // if

      Digit = 0;
      while (DoubleValue >= 1)
      {
        // The cast truncates the remainder to a digit from 0 to 9; the loop ends once the value
        // falls below 1, so 1234 yields 4, 3, 2, 1.
        Digit = (int)(DoubleValue % 10);
        DoubleValue = DoubleValue / 10;

        if (ThousandsSeperators.None != IntegralThousandsSeperator)
        {
          // A separator goes in before the fourth, seventh and later digits counted from the
          // right, so 1234567 with commas becomes 1,234,567.
          if (3 == Thousandsdigits)
          {
            ResultString = GetSeperatorString(IntegralThousandsSeperator) + ResultString;
            Thousandsdigits = 0;
          } // if
        } // if
        ResultString = Digit + ResultString;
        Thousandsdigits++;
      } // while

      return ResultString;
    } // IntegralToString

    /// <summary>
    /// Converts to a string the value with the settigns of the format
    /// class
    /// </summary>
    /// 
    public string NumberToString(double Value)
    {
      string ResultString = "";
      int Sign;
      double DoubleValue, Fractional;

      // Math.Sign returns 0 for zero, and SignString then adds no sign under any setting.
      Sign = System.Math.Sign(Value);               // determine the sign, before making positive
      DoubleValue = System.Math.Abs(Value);         // by only passing the absolute value...
      // Scaling by 10^DecimalPlaces turns every displayed fractional digit into an integral digit,
      // so 1.234 with 2 places becomes 123.4; the digit loops below then read digits with % 10 and
      // / 10.
      DoubleValue *= System.Math.Pow(10, DecimalPlaces);  // shift n-number of decimals to the left to make room for the fractional part of the number
      // An infinite value, or one too large to scale, would never end the digit loops below.
      if (double.IsInfinity(DoubleValue))
        return Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
      Fractional = DoubleValue - System.Math.Floor(DoubleValue);
      // Only a leftover above one half rounds up, so exactly .5 is dropped rather than rounded:
      // 123.5 stays 123 while 123.6 becomes 124.
      if (Fractional > 0.5)                           // truncate/rounding the fractional after first convertion
        DoubleValue = DoubleValue + (1 - Fractional);

      // We have 0 < NumberToProcess < 10 to display after the decimal...

      ResultString += FractionalToString(ref DoubleValue);    // get the fractional part of the number
      // Prepending keeps the integral digits left of the fraction; with 2 places, 1.234 ends up as
      // "1" + ".23".
      ResultString = IntegralToString(DoubleValue) + ResultString;  // now get the integral part of the number
      if (PrintSigns.None != PrintSign)               // if needed, add the sign to the result
      {
        ResultString = SignString(Sign) + ResultString;
      } // if  PrintSigns.

      return ResultString;
    } // NumberToString

    /// <summary>
    /// Returns the number conveted to a string
    /// </summary>
    /// <param name="Value">number to convert</param>
    /// <returns>the string representation of the number with respecto to any settings of the class</returns>
    public string NumberToString(int Value)
    {
      string ResultString = "";
      int Sign;
      double DoubleValue;
      long Integral;

      Sign = System.Math.Sign(Value);           // determine the sign, before making positive
      DoubleValue = Value;
      // The int passes through a double and a long only to reuse IntegralToString; the sign is
      // handled separately because that method formats the absolute value.
      Integral = (long) DoubleValue;            // now get the integral part of the number
      ResultString += IntegralToString(Integral);

      if (PrintSigns.None != PrintSign)         // if needed, add the sign to the result
      {
        ResultString = SignString(Sign) + ResultString;
      } // if  PrintSigns.

      return ResultString;
    } // NumberToString

    private string SignString(int sign)
    {
      string ResultString = "";

      if (sign > 0)                                   // positive number
      {
        // A positive sign is written only for PositiveAndNegative or PositiveOnly; a zero sign
        // matches neither branch and gives an empty string.
        if ((PrintSigns.PositiveAndNegative == PrintSign) || (PrintSigns.PositiveOnly == PrintSign))
        {
          ResultString = "+";
        } // if
      } // if
      else
        if (sign < 0)                             // negative number
        {
          if ((PrintSigns.PositiveAndNegative == PrintSign) || (PrintSigns.NegativeOnly == PrintSign))
          {
            ResultString = "-";
          } // if
        } // if

      return ResultString;
    } // SignString

    /// <summary>
    /// Takes a formated string and adds leading zeros to the left of the decimal point
    /// such that the decade of the number with all the leading zeros has the same
    /// decade as the Step parameter
    /// </summary>
    /// <param name="dstring">formated string; typically a number converted by NumberToString</param>
    /// <param name="Value">this should be the same number value used in NumberToString</param>
    /// <param name="Step">the decade</param>
    /// <returns>the formated string padded with leading zeros</returns>
    public string AddLeadingZeros(string dstring, double Value, double Step)
    {
      string ResultString = dstring;      // make a new local string to work with
      int ValueDecades = 0;
      int StepDecade = 0;
      int SignOffset = 0;
      int ThousandsCounter = 0;
      double TempDoubleValue;

      if (ResultString.Length == 0)
      {
        return ResultString;
      } // if

      // If Step is one or less just return the
      // input string

      if (Step <= 1)
      {
        return ResultString;
      } // if

      // So we got numbers we want to pad with leading zeros...
      // Determine the sign offset character

      SignOffset = 0;
      // Zeros must go after any leading sign, so insertion starts one character in when the string
      // begins with + or -.
      if (ResultString.StartsWith("+") || (ResultString.StartsWith("-")))
      {
        SignOffset = 1;                                         // offset from zero on the string...
      } // if

      // -------- determine how much we need to pad the number

      TempDoubleValue = System.Math.Abs(Value);

      if (TempDoubleValue <= 1)                                 // for values <= 1
      {
        ValueDecades = 0;                                      // indicate that we are < decade 0
      }
      else {
        // The cast truncates the base-10 logarithm, giving the count of integral digits minus one:
        // 999 gives 2 and 1000 gives 3.
        ValueDecades = (int)(System.Math.Log10(TempDoubleValue)); // this will tell us the decades of our value
      };
      if (Step <= 1)
      {
        StepDecade = 0;
      }
      else {
        StepDecade = (int)(System.Math.Log10(Step));             // this will tell us the decade of our step
      };
      // One zero is added per decade the step exceeds the value, and none when the value is
      // already as wide: value 5 with step 1000 pads 3 zeros, giving "0005".
      int PadOutThisMuch = StepDecade - ValueDecades;
      if (PadOutThisMuch < 0)
      {
        PadOutThisMuch = 0;
      } // if

      // The number was larger then the step...

      // ----- now add the leading zeros... build the number into the input string...

      ThousandsCounter = ValueDecades % 3;
      bool Seperator = (IntegralThousandsSeperator == ThousandsSeperators.None) ? false : true;

      for (; PadOutThisMuch > 0; PadOutThisMuch--)
      {
        // A separator is inserted before every third added zero, continuing the grouping of the
        // existing digits leftward.
        if (Seperator && (2 == ThousandsCounter))
        {
          ResultString = ResultString.Insert(SignOffset, GetSeperatorString(IntegralThousandsSeperator));
          ThousandsCounter = 0;
        } // if
        else
        {
          ThousandsCounter++;
        } // else
        ResultString = ResultString.Insert(SignOffset, "0");
      } // for

      return ResultString;
    } // AddLeadingZeros
  } // class FormatNumeric
} // namespace Library.ParameterFormatting
