/*
 * Sets the FlatBuffers file identifier length to four, as the format defines it.
 */
namespace FlatBuffers
{
    public static class FlatBufferConstants
    {
        public const int FileIdentifierLength = 4;
    }
}
