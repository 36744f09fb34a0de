/// <summary>
/// Reads and writes unsigned 16-bit and 32-bit integers in little-endian order at a given byte
/// offset, so writing 0x01020304 stores the bytes 04, 03, 02, 01. An offset too close to the end of
/// the array throws IndexOutOfRangeException.
/// </summary>
public class MsByteUtils  {

    public static uint readUInt(byte[] buff, int offset)
    {
        return (uint)buff[offset] + ((uint)buff[offset + 1] << 8) + ((uint)buff[offset + 2] << 16) + ((uint)buff[offset + 3] << 24);
    }


    public static ushort readUShort(byte[] buff, int offset)
    {
        return (ushort)(buff[offset] + (buff[offset + 1] << 8));
    }

    public static void writeUInt(byte[] buff, int startOffset, uint val)
    {
        buff[startOffset] = (byte)val;
        buff[startOffset + 1] = (byte)(val >> 8);
        buff[startOffset + 2] = (byte)(val >> 16);
        buff[startOffset + 3] = (byte)(val >> 24);

    }

    public static void writeUShort(byte[] buff, int startOffset, ushort val)
    {
        buff[startOffset] = (byte)val;
        buff[startOffset + 1] = (byte)(val >> 8);
    }

}
