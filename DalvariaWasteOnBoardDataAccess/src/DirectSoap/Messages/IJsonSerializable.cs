/*
 * Lets a message type read and write itself through Newtonsoft.Json's streaming reader and writer.
 */
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    public interface IJsonSerializable
    {

        void ReadJson(JsonReader reader);
        void WriteJson(JsonWriter writer);

    }
}
