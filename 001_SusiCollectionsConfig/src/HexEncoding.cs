using System;

namespace Susi.Collections.Config
{
    /// <summary>
    /// Turns the hex text that RegistryUtilities writes for binary values ("01,0a,ff") back into
    /// bytes; "" gives no bytes.
    /// </summary>
    public static class HexEncoding
    {
        public static byte[] GetBytes(string hexString)
        {
            if (hexString.Trim() == "")
                return new byte[0];
            string[] parts = hexString.Split(',');
            byte[] bytes = new byte[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                bytes[i] = Convert.ToByte(parts[i].Trim(), 16);
            return bytes;
        }
    }
}
