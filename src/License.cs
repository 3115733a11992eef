/*
 * Checks a license key against an embedded RSA public key and unpacks the holder name and expiry
 * date from it. GetLicenseInfo returns every outcome, including one that raises an exception, as a
 * LicenseInfo instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace ELRITRA
{
    public static class License
    {
        /// <summary>
        /// Only a public key is embedded, so this code can verify keys but cannot produce them.
        /// </summary>
        private const string PublicKey =
@"<RSAKeyValue>
            <Modulus>3f9BcfHWYrM5UdxHysDK/049ZQJxfIj4cgzlxOSc0wXRkoKYgfydI39VqVhF5eeOHl1vgxxbHsb1sLr1TjcGxw==</Modulus>
            <Exponent>AQAB</Exponent></RSAKeyValue>
        </RSAKeyValue>";

        private const string AddinRegistryPath = @"Software\PrileLin\ELRITRA";

        internal static LicenseInfo GetLicenseInfo(string key)
        {
            // Null and "" are the only results that carry an ErrorMessage. Other invalid results
            // leave it unset.
            if (string.IsNullOrEmpty(key))
                return new LicenseInfo() { IsValid = false, ErrorMessage = "License key is empty", UserName = string.Empty };

            try
            {
                var rsaSigner = new RSACryptoServiceProvider();
                rsaSigner.FromXmlString(PublicKey);

                // separate items and signature
                int splitPos = key.IndexOf('.');
                // The key is "payload.signature", both in base64, which contains no '.'. A key
                // without '.' gives -1, Substring throws, and the catch returns invalid.
                byte[] hashForSignature = Convert.FromBase64String(key.Substring(0, splitPos));
                byte[] signature = Convert.FromBase64String(key.Substring(splitPos + 1));

                // verify the signature
                if (!rsaSigner.VerifyData(
                    hashForSignature,
                    CryptoConfig.MapNameToOID("SHA1"),
                    signature))
                {
                    return new LicenseInfo() { IsValid = false, UserName = string.Empty };
                }

                // data are valid, let's unpack them
                var tmp = Encoding.UTF8.GetString(Convert.FromBase64String(key.Substring(0, splitPos)));
                // The verified payload text is split on '#' with empty parts dropped. Part 1 is
                // the user name and part 2 the date as day.month.year, which is reversed into
                // DateTime's year, month, day order. Missing parts or non-numbers throw and end in
                // the catch.
                var parts = tmp.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);

                // expiration date
                List<int> dateParts = parts[2].Split('.').Select(int.Parse).ToList();

                // valid license
                return new LicenseInfo()
                {
                    IsValid = true,
                    UserName = parts[1],
                    ExpireDate = new DateTime(dateParts[2], dateParts[1], dateParts[0]),
                };
            }
            catch (Exception)
            {
                return new LicenseInfo() { IsValid = false, UserName = string.Empty };
            }
        }
    }

}
