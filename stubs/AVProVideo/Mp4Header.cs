// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): not an AVPro API. Reads the
// duration of an MP4/QuickTime file from its movie header (moov/mvhd) without decoding anything.
using System;
using System.Buffers.Binary;
using System.IO;

namespace RenderHeads.Media.AVProVideo
{
    internal static class Mp4Header
    {
        // False when the file is missing or unreadable, has no moov/mvhd, a timescale of 0 or
        // an unknown duration (all ones).
        public static bool TryReadDuration(string path, out double seconds)
        {
            seconds = 0;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    long moovStart, moovEnd, mvhdStart, mvhdEnd;
                    if (!FindBox(stream, 0, stream.Length, "moov", out moovStart, out moovEnd)
                        || !FindBox(stream, moovStart, moovEnd, "mvhd", out mvhdStart, out mvhdEnd))
                    {
                        return false;
                    }
                    return ReadMovieHeader(stream, mvhdStart, mvhdEnd, out seconds);
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        // mvhd: version (1 byte) and flags (3); then version 0: creation (4), modification (4),
        // timescale (4), duration (4); version 1: creation (8), modification (8), timescale (4),
        // duration (8).
        private static bool ReadMovieHeader(Stream stream, long start, long end, out double seconds)
        {
            seconds = 0;
            byte[] body = new byte[32];
            int length = (int)Math.Min(end - start, body.Length);
            stream.Position = start;
            if (length < 4 || !Read(stream, body, length))
            {
                return false;
            }
            uint timescale;
            ulong duration;
            if (body[0] == 0)
            {
                if (length < 20)
                {
                    return false;
                }
                timescale = BinaryPrimitives.ReadUInt32BigEndian(body.AsSpan(12));
                duration = BinaryPrimitives.ReadUInt32BigEndian(body.AsSpan(16));
                if (duration == uint.MaxValue)
                {
                    return false;
                }
            }
            else if (body[0] == 1)
            {
                if (length < 32)
                {
                    return false;
                }
                timescale = BinaryPrimitives.ReadUInt32BigEndian(body.AsSpan(20));
                duration = BinaryPrimitives.ReadUInt64BigEndian(body.AsSpan(24));
                if (duration == ulong.MaxValue)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            if (timescale == 0)
            {
                return false;
            }
            seconds = (double)duration / timescale;
            return true;
        }

        // Walks the boxes between start and end for the first of that type: 4-byte big-endian
        // size and 4-char type; size 1 = a 64-bit size follows, size 0 = up to the end.
        private static bool FindBox(Stream stream, long start, long end, string type, out long bodyStart, out long bodyEnd)
        {
            bodyStart = 0;
            bodyEnd = 0;
            byte[] header = new byte[8];
            long pos = start;
            while (end - pos >= 8)
            {
                stream.Position = pos;
                if (!Read(stream, header, 8))
                {
                    return false;
                }
                long size = BinaryPrimitives.ReadUInt32BigEndian(header);
                bool match = header[4] == type[0] && header[5] == type[1] && header[6] == type[2] && header[7] == type[3];
                long headerSize = 8;
                if (size == 1)
                {
                    if (end - pos < 16 || !Read(stream, header, 8))
                    {
                        return false;
                    }
                    ulong largeSize = BinaryPrimitives.ReadUInt64BigEndian(header);
                    if (largeSize > long.MaxValue)
                    {
                        return false;
                    }
                    size = (long)largeSize;
                    headerSize = 16;
                }
                else if (size == 0)
                {
                    size = end - pos;
                }
                if (size < headerSize || size > end - pos)
                {
                    return false;
                }
                if (match)
                {
                    bodyStart = pos + headerSize;
                    bodyEnd = pos + size;
                    return true;
                }
                pos += size;
            }
            return false;
        }

        private static bool Read(Stream stream, byte[] buffer, int count)
        {
            return stream.ReadAtLeast(buffer.AsSpan(0, count), count, false) == count;
        }
    }
}
