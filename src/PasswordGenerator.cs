/*
 * Builds a random string of length characters drawn from digits and lowercase letters, using the
 * platform's cryptographic random number generator.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class PasswordGenerator
{
    private static readonly string passwordChars = "0123456789abcdefghijklmnopqrstuvwxyz";
    public static string GeneratePassword(int length) {
        StringBuilder builder = new StringBuilder(length);
        using (RandomNumberGenerator random = RandomNumberGenerator.Create()) {
            byte[] buffer = new byte[4];
            for (int i = 0; i < length; i++) {
                random.GetBytes(buffer);
                // Each character takes 4 fresh bytes read as a uint modulo 36; e.g. 100 % 36 = 28
                // picks 's'. A length of 0 returns an empty string.
                var index = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)passwordChars.Length);
                var randomChar = passwordChars[index];
                builder.Append(randomChar);
            }
        }
        return builder.ToString();
    }
}
