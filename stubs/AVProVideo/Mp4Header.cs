// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): not an AVPro API. Reads the
// duration of an MP4/QuickTime file from its movie header (moov/mvhd) without decoding anything.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace RenderHeads.Media.AVProVideo
{
    internal static class Mp4Header
    {
        // False when the file is missing or has no moov/mvhd with a timescale.
        public static bool TryReadDuration(string path, out double seconds)
        {
            seconds = 0;
            if (!File.Exists(path))
            {
                return false;
            }
            using (FileStream stream = File.OpenRead(path))
            {
                long start, end;
                if (!FindBox(stream, 0, stream.Length, "moov", out start, out end)
                    || !FindBox(stream, start, end, "mvhd", out start, out end))
                {
                    return false;
                }
                // Version (1 byte) and flags (3); then version 0: creation, modification, timescale
                // and duration, 4 bytes each; version 1: 8, 8, 4 and 8.
                byte[] body = new byte[32];
                int length = (int)Math.Min(end - start, body.Length);
                stream.Position = start;
                stream.ReadExactly(body, 0, length);
                bool version1 = body[0] == 1;
                if (length < (version1 ? 32 : 20))
                {
                    return false;
                }
                uint timescale = BinaryPrimitives.ReadUInt32BigEndian(body.AsSpan(version1 ? 20 : 12));
                ulong duration = version1 ? BinaryPrimitives.ReadUInt64BigEndian(body.AsSpan(24)) : BinaryPrimitives.ReadUInt32BigEndian(body.AsSpan(16));
                if (timescale == 0)
                {
                    return false;
                }
                seconds = (double)duration / timescale;
                return true;
            }
        }

        // The first box of that type between start and end: a 4-byte big-endian size (1: a 64-bit
        // size follows; 0: up to the end) and the 4-char type.
        private static bool FindBox(Stream stream, long start, long end, string type, out long bodyStart, out long bodyEnd)
        {
            byte[] header = new byte[16];
            bodyStart = 0;
            bodyEnd = 0;
            for (long pos = start; end - pos >= 8; pos = bodyEnd)
            {
                stream.Position = pos;
                stream.ReadAtLeast(header, 8, false);
                long size = BinaryPrimitives.ReadUInt32BigEndian(header);
                bodyStart = pos + 8;
                if (size == 1)
                {
                    size = (long)BinaryPrimitives.ReadUInt64BigEndian(header.AsSpan(8));
                    bodyStart += 8;
                }
                else if (size == 0)
                {
                    size = end - pos;
                }
                bodyEnd = pos + size;
                if (bodyEnd < bodyStart || bodyEnd > end)
                {
                    return false;
                }
                if (Encoding.ASCII.GetString(header, 4, 4) == type)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
