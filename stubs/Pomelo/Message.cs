// Stand-in for the Pomelo .NET client's message layer (Message, MessageType, MessageProtocol),
// written from what the project's PomeloClient.cs calls. It speaks Pomelo's message format for real:
//   flag byte: type << 1 | routeCompressed  (0 request, 1 notify, 2 response, 3 push)
//   message id: base-128 varint, low 7 bits first, high bit = more  (request and response only)
//   route: 1 byte length + UTF-8 bytes  (request, notify, push; a compressed route is 2 bytes of
//          code, which this client never sends and, having no route dictionary, reads as the
//          code's decimal text)
//   body: JSON text (no protobuf: the client holds no protos).
// A response carries no route: the route of the request with the same id is remembered when the
// request is encoded and given back with the response.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    public enum MessageType
    {
        MSG_REQUEST = 0,
        MSG_NOTIFY = 1,
        MSG_RESPONSE = 2,
        MSG_PUSH = 3
    }

    public class Message
    {
        public MessageType type;
        public string route;
        public uint id;
        public JsonObject data;

        public Message(MessageType type, uint id, string route, JsonObject data)
        {
            this.type = type;
            this.id = id;
            this.route = route;
            this.data = data;
        }
    }

    internal class MessageProtocol
    {
        private readonly Dictionary<uint, string> reqMap = new Dictionary<uint, string>();

        /// <summary>A request (id above 0) or a notify (id 0) to the server.</summary>
        public byte[] encode(string route, uint id, JsonObject msg)
        {
            MessageType type = id > 0 ? MessageType.MSG_REQUEST : MessageType.MSG_NOTIFY;
            MemoryStream ms = new MemoryStream();
            ms.WriteByte((byte)((int)type << 1));
            if (type == MessageType.MSG_REQUEST)
            {
                uint n = id;
                do
                {
                    byte b = (byte)(n & 0x7F);
                    n >>= 7;
                    if (n != 0) b |= 0x80;
                    ms.WriteByte(b);
                } while (n != 0);
                lock (reqMap) reqMap[id] = route;
            }
            byte[] routeBytes = Encoding.UTF8.GetBytes(route ?? string.Empty);
            if (routeBytes.Length > 255) throw new ArgumentException("route longer than 255 bytes: " + route);
            ms.WriteByte((byte)routeBytes.Length);
            ms.Write(routeBytes, 0, routeBytes.Length);
            byte[] body = Encoding.UTF8.GetBytes((msg ?? new JsonObject()).ToString());
            ms.Write(body, 0, body.Length);
            return ms.ToArray();
        }

        /// <summary>A message from the server; the body becomes a JsonObject (empty when the body is empty).</summary>
        public Message decode(byte[] buffer)
        {
            int offset = 0;
            byte flag = buffer[offset++];
            MessageType type = (MessageType)((flag >> 1) & 0x07);
            bool compressed = (flag & 0x01) == 1;

            uint id = 0;
            if (type == MessageType.MSG_REQUEST || type == MessageType.MSG_RESPONSE)
            {
                int shift = 0;
                byte b;
                do
                {
                    b = buffer[offset++];
                    id |= (uint)(b & 0x7F) << shift;
                    shift += 7;
                } while ((b & 0x80) != 0);
            }

            string route = null;
            if (type == MessageType.MSG_RESPONSE)
            {
                lock (reqMap)
                {
                    if (reqMap.TryGetValue(id, out route)) reqMap.Remove(id);
                }
            }
            else if (compressed)
            {
                route = ((buffer[offset] << 8) | buffer[offset + 1]).ToString();
                offset += 2;
            }
            else
            {
                int length = buffer[offset++];
                route = Encoding.UTF8.GetString(buffer, offset, length);
                offset += length;
            }

            JsonObject data = new JsonObject();
            if (offset < buffer.Length)
            {
                object body = SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(buffer, offset, buffer.Length - offset));
                data = body as JsonObject;
            }
            return new Message(type, id, route, data);
        }
    }
}
