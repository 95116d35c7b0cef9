using System;

namespace Library.ParameterFormatting
{
    /// <summary>
    /// Static utility class for converting numbers in string format to
    /// numeric double values.
    /// </summary>
    public static class ConvertToNumeric
    {
        // when the user (or program) enters a number to the keyboard,
        // as a terminator the following key is pressed (or done 
        // programmatically)..
        // T, t      - multiply value read by  1e12     indicates Tera
        // G, g      - multiply value read by  1e9      indicates Giga
        // M         - multiply value read by  1e6      indicates Mega
        // K, k      - multiply value read by  1e3      indicates kilo
        // ENTER     - multiply value read by  1        normal value
        // m         - multiply value read by 1e-3      indicates milli
        // U, u      - multiply value read by 1e-6      indicates micro
        // N, n      - multiply value read by 1e-9      indicates nano
        // P, p      - multiply value read by 1e-12     indicates pico
        public enum UnitsMultiplier { T, G, MA, K, x1, MI, U, N, P };

        /// <summary>
        /// Convert a string of a number and characters into a
        /// numeric value.
        /// </summary>
        /// <param name="NumericString">A string that represents the number.</param>
        /// <returns>The numeric value represented by the string</returns>
        public static double StringToNumeric(string NumericString)
        {
            // The literal 1 binds to the double overload, because an int converts implicitly to
            // double but not to char. Only a literal 0 would also convert to the enum, so changing
            // this to 0 would call the UnitsMultiplier overload instead.
            return StringToNumeric(NumericString, 1);
        }


        /// <summary>
        /// Convert a string of a number and termination key into a
        /// numeric value.
        /// </summary>
        /// <param name="NumericString">A string that represents the number.</param>
        /// <param name="TermKey">The key pressed to terminate the numeric string</param>
        /// <returns>The numeric value represented by the string</returns>
        public static double StringToNumeric(string NumericString, char TermKey)
        {
            // The key is first mapped to a prefix and then to its factor. For example, 'k' gives
            // 1e3, so "4.7" becomes 4700.
            double UnitsMult = GetTerminationMultiplier(TermKey);
            return StringToNumeric(NumericString, UnitsMult);
        }


        /// <summary>
        /// Convert a string of a number and termination key into a
        /// numeric value.
        /// </summary>
        /// <param name="NumericString">A string that represents the number.</param>
        /// <param name="TerminationUnits">The units that terminate the numeric string</param>
        /// <returns>The numeric value represented by the string</returns>
        public static double StringToNumeric(string NumericString,
                                             UnitsMultiplier TerminationUnits)
        {
            // The factor comes from GetUnitsMultiplierNumeric, so UnitsMultiplier.N applied to
            // "10" yields 1e-8.
            double UnitsMultiplier = GetTerminationMultiplier(TerminationUnits);
            return StringToNumeric(NumericString, UnitsMultiplier);
        }


        /// <summary>
        /// Convert a string of a number and termination multiplier into a
        /// numeric value.
        /// </summary>
        /// <param name="NumericString">A string that represents the number.</param>
        /// <param name="TerminationMultiplier">The multiplier applied to the number read</param>
        /// <returns>The numeric value represented by the string</returns>
        public static double StringToNumeric(string NumericString,
                                             double TerminationMultiplier)
        {
            double Numeric = 0;

            try
            {
                if (NumericString == null)
                    throw new FormatException("null string");

                // Parsing follows the current culture's decimal and group separators. Empty or
                // non-numeric text throws FormatException, and text beyond the double range throws
                // OverflowException, which the catch below does not handle.
                Numeric = Convert.ToDouble(NumericString);

                // The text is read as a plain number and scaled afterwards. For example, "2.2"
                // with the factor 1e-6 gives 2.2e-6.
                Numeric = Numeric * TerminationMultiplier;
                return Numeric;
            }
            catch (FormatException e)
            {
                throw e;
            }//end try
        }//end method

        public static double ConvertUnits(double Value,
                                          UnitsMultiplier CurrentUnits,
                                          UnitsMultiplier DesiredUnits)
        {
            double NewValue = Value;
            // The factor is the source multiplier over the target multiplier. For example, 2500 in
            // K converted to MA gives 2500 * (1e3 / 1e6) = 2.5, and 3 in MI converted to U gives 3
            // * (1e-3 / 1e-6) = 3000.
            double ConvertNumeric = GetUnitsMultiplierNumeric(CurrentUnits) /
                                    GetUnitsMultiplierNumeric(DesiredUnits);
            try
            {
                NewValue = Value * ConvertNumeric;
            }
            catch (OverflowException)
            {
                NewValue = Value;
            }//end try
            return NewValue;
        }//end method


        //return multiplier for key that teminated the string
        private static double GetTerminationMultiplier(char TermKey)
        {
            UnitsMultiplier UnitsMult = GetUnitsMultiplier(TermKey);

            return GetTerminationMultiplier(UnitsMult);
        }//end method


        //return multiplier for key that teminated the string
        private static double GetTerminationMultiplier(UnitsMultiplier TerminationUnits)
        {
            return GetUnitsMultiplierNumeric(TerminationUnits);
        }//end method


        private static double GetUnitsMultiplierNumeric
            (UnitsMultiplier UnitsMultiplierParam)
        {
            double Mult = 1;
            switch (UnitsMultiplierParam)
            {
                case UnitsMultiplier.T: 	//Tera 	T 	1e12
                    Mult = 1e12; break;
                case UnitsMultiplier.G: 	//Giga 	G 	1e9
                    Mult = 1e9; break;
                case UnitsMultiplier.MA: 	//Mega M 	1e6
                    Mult = 1e6; break;
                case UnitsMultiplier.K: 	//kilo 	k 	1e3
                    Mult = 1e3; break;
                case UnitsMultiplier.x1: 	//1
                    Mult = 1; break;
                case UnitsMultiplier.MI:    //milli m 	1e-3
                    Mult = 1e-3; break;
                case UnitsMultiplier.U: 	//micro U 	1e-6
                    Mult = 1e-6; break;
                case UnitsMultiplier.N: 	//nano 	N 	1e-9
                    Mult = 1e-9; break;
                case UnitsMultiplier.P: 	//pico 	p 	1e-12
                    Mult = 1e-12; break;
                // Reached only by an integer cast to the enum that matches no named member; such a
                // value is treated as unscaled.
                default: Mult = 1;
                    break;
            }//end case
            return Mult;
        }//end method



        //return type of multiplier for key that teminated the string
        public static UnitsMultiplier GetUnitsMultiplier(char TermKey)
        {
            UnitsMultiplier UnitsMult = UnitsMultiplier.x1;
            // Each case here must map to the enum member whose numeric multiplier is defined in
            // GetUnitsMultiplierNumeric, so adding a prefix means updating the enum and both
            // switches together.
            switch (TermKey)
            {
                case 'T'://Tera 	T 	1e12
                case 't': UnitsMult = UnitsMultiplier.T;
                    break;

                case 'G'://Giga 	G 	1e9
                case 'g': UnitsMult = UnitsMultiplier.G;
                    break;

                // Only upper-case M means Mega. Lower-case m is handled separately as milli, so
                // these two cases must not be merged the way the other letters are.
                case 'M': UnitsMult = UnitsMultiplier.MA; 	//Mega M 	1e6
                    break;

                case 'K'://kilo 	k 	1e3
                case 'k': UnitsMult = UnitsMultiplier.K;
                    break;

                // Enter arrives as a carriage return. Any key not listed here also leaves the
                // multiplier at x1, so an unrecognised terminator reads the number unscaled.
                case '\r': UnitsMult = UnitsMultiplier.x1; 	//1
                    break;

                case 'm': UnitsMult = UnitsMultiplier.MI;    //milli m 	1e-3
                    break;
                case 'U':	//micro U 	1e-6
                case 'u': UnitsMult = UnitsMultiplier.U;
                    break;
                case 'N':	//nano 	N 	1e-9
                case 'n': UnitsMult = UnitsMultiplier.N;
                    break;
                case 'P':	//pico 	p 	1e-12
                case 'p': UnitsMult = UnitsMultiplier.P;
                    break;
            }//end case
            return UnitsMult;
        }//end method

        //return type of multiplier according to the magnitude.
        public static UnitsMultiplier GetUnitsMultiplier(double Value)
        {
            UnitsMultiplier UnitsMult = UnitsMultiplier.x1;
            double AbsValue = Math.Abs(Value);

            // This picks the largest prefix whose threshold the magnitude reaches, so the value
            // scaled to that prefix falls in [1, 1000). For example, 0.0047 gives MI (4.7 m), and
            // -2.2e7 gives MA, since the sign is ignored. Magnitudes below 1e-12, including 0,
            // keep x1, and so does NaN, because every comparison with it is false.
            if (AbsValue >= 1e12)
                UnitsMult = UnitsMultiplier.T;
            else if (AbsValue >= 1e9 )
                UnitsMult = UnitsMultiplier.G;
            else if (AbsValue >= 1e6)
                UnitsMult = UnitsMultiplier.MA;
            else if (AbsValue >= 1e3)
                UnitsMult = UnitsMultiplier.K;
            else if (AbsValue >= 1)
                UnitsMult = UnitsMultiplier.x1;
            else if (AbsValue >= 1e-3)
                UnitsMult = UnitsMultiplier.MI;
            else if (AbsValue >= 1e-6)
                UnitsMult = UnitsMultiplier.U;
            else if (AbsValue >= 1e-9)
                UnitsMult = UnitsMultiplier.N;
            else if (AbsValue >= 1e-12)
                UnitsMult = UnitsMultiplier.P;
            return UnitsMult;
        }//end method


    }//end class
}//end namespace
