using System;
using System.Text;

namespace ELRITRA
{
    /// <summary>
    /// ROT47 over the printable ASCII characters 33 ('!') to 126 ('~'); every other character is
    /// kept. Used both to encode and to decode the usage counter, as it is its own inverse.
    /// </summary>
    public class Rot47
    {
        public static string Rot47_it(string input)
        {
            StringBuilder result = new StringBuilder(input.Length);
            foreach (char c in input)
            {
                if (c >= 33 && c <= 126)
                {
                    result.Append((char)(33 + ((c - 33 + 47) % 94)));
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }
    }
}
