namespace CRC
{
    /// <summary>
    /// CRC-32/IEEE (reflected, polynomial 0xEDB88320), as zip uses.
    /// </summary>
    public class Crc32
    {
        public static long GetCrc32(byte[] bytes)
        {
            return System.IO.Hashing.Crc32.HashToUInt32(bytes);
        }
    }
}
