using System;
using System.IO;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One frame on the wire: 4-byte big-endian body length, 4-byte big-endian message id, then the
    /// protobuf body. Used by the client and by the server.
    /// </summary>
    public static class Frame
    {
        public static void Write(Stream s, object msg)
        {
            MsgId id = (MsgId)Enum.Parse(typeof(MsgId), msg.GetType().Name);
            MemoryStream body = new MemoryStream();
            Serializer.NonGeneric.Serialize(body, msg);
            byte[] bytes = body.ToArray();
            byte[] frame = new byte[8 + bytes.Length];
            PutInt(frame, 0, bytes.Length);
            PutInt(frame, 4, (int)id);
            Array.Copy(bytes, 0, frame, 8, bytes.Length);
            s.Write(frame, 0, frame.Length);
            s.Flush();
        }

        /// <summary>Blocks until a whole frame is read; null when the stream ends between frames.</summary>
        public static object Read(Stream s)
        {
            byte[] header = new byte[8];
            if (!ReadFully(s, header))
            {
                return null;
            }
            int length = GetInt(header, 0);
            int id = GetInt(header, 4);
            if (!Enum.IsDefined(typeof(MsgId), id))
            {
                throw new InvalidDataException("unknown message id " + id);
            }
            Type type = typeof(Frame).Assembly.GetType("net_pb." + ((MsgId)id).ToString());
            byte[] body = new byte[length];
            if (!ReadFully(s, body))
            {
                throw new EndOfStreamException("stream ended inside a frame");
            }
            object msg = Serializer.Deserialize(type, new MemoryStream(body));
            if (msg == null)
            {
                msg = Activator.CreateInstance(type);
            }
            return msg;
        }

        // Fills the buffer; false when the stream ends before the first byte, an exception when it
        // ends part way.
        static bool ReadFully(Stream s, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = s.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    if (read == 0)
                    {
                        return false;
                    }
                    throw new EndOfStreamException("stream ended inside a frame");
                }
                read += n;
            }
            return true;
        }

        static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static int GetInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }
}
