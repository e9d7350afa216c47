using System;
using System.Security.Cryptography;
using System.Text;

namespace Fenrenix
{
    /// <summary>
    /// Serial of the advanced mode.
    /// </summary>
    public static class Serial
    {
        /// <summary>
        /// Derives the serial that a user types from the processor id and a seed: the first eight
        /// bytes of their SHA-256 hash in hexadecimal, so another processor id gives another serial.
        /// </summary>
        public static string MakePassword(string processorId, string seed)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(processorId + "/" + seed));
                return BitConverter.ToString(hash, 0, 8);
            }
        }
    }
}
