/*
 * Contracts for the skeleton runtime: updatable objects, constraints ranked by Order, objects
 * exposing a renderer object, and loaders that load atlas pages and unload textures.
 */
namespace Spine
{
    public interface IUpdatable
    {
        void Update();
    }

    public interface IConstraint : IUpdatable
    {
        int Order { get; }
    }

    public interface IHasRendererObject
    {
        object RendererObject { get; }
    }

    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }
}
