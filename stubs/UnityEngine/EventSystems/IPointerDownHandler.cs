// Plain engine stand-in (not Unity's code): a script that reacts to a finger going down on its object.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
