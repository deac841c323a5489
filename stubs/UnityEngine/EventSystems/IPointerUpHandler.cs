// Plain engine stand-in (not Unity's code): a script that reacts to a finger going up from its object.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
