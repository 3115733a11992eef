using System;

namespace ELRITRA
{
    /// <summary>
    /// Turns a decimal length into the fraction text used for imperial scales in the page report,
    /// rounded to the nearest 1/64 and reduced: 0.5 gives "1/2", 1.25 gives "1 1/4", 12 gives "12".
    /// </summary>
    public class FractionConverter
    {
        public static string Convert(decimal value)
        {
            long sixtyFourths = (long)Math.Round(value * 64);
            long whole = sixtyFourths / 64;
            long numerator = sixtyFourths % 64;
            if (numerator == 0)
            {
                return whole.ToString();
            }
            long denominator = 64;
            while (numerator % 2 == 0)
            {
                numerator /= 2;
                denominator /= 2;
            }
            string fraction = numerator.ToString() + "/" + denominator.ToString();
            return whole == 0 ? fraction : whole.ToString() + " " + fraction;
        }
    }
}
