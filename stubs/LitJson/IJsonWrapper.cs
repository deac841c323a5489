/*
 * Stand-in: own code written from the game's callers, replacing the rest of the game's LitJson
 * fork. The shape of a JSON value holder: what it holds and how it writes itself. JsonData is the
 * only implementation; WrapperFactory returns this interface.
 */
namespace LitJson
{
    public interface IJsonWrapper
    {
        bool IsArray { get; }
        bool IsObject { get; }
        bool IsString { get; }
        bool IsInt { get; }
        bool IsLong { get; }
        bool IsDouble { get; }
        bool IsBoolean { get; }

        string ToJson();
        void ToJson(JsonWriter writer);
    }
}
