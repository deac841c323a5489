/*
 * Presents one slot of a collection in the UI. SetItem fills the slot with an item's sprite,
 * IsActive shows the slot's state through a Toggle, and Highlight and Bounce play DOTween
 * animations selected by id.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CollectionItem : MonoBehaviour {
    public Image background;

    public DOTweenAnimation highlightAnimation;
    public DOTweenAnimation checkmarkAnimation;

    public GameObject checkMark;
    public GameObject particles;

    bool _isActive;

    ColorBlock inactiveColors;

    void Awake() {
        particles.SetActive(false);
    }

    void Start() {
        inactiveColors = new ColorBlock();
        inactiveColors.normalColor = new Color(0, 0, 0, 0.75f);
        inactiveColors.disabledColor = Color.white;

        transform.localScale = Vector3.one;
    }

    public bool IsActive {
        get { return _isActive; }
        set {
            _isActive = value;
            // The toggle is made non-interactable, so Unity tints it with its disabledColor. For
            // an inactive slot, that tint is set to black at 75 percent opacity.
            GetComponent<Toggle>().isOn = value;
            GetComponent<Toggle>().interactable = false;
            if (!_isActive) {
                ColorBlock c = GetComponent<Toggle>().colors;
                c.disabledColor = new Color(0, 0, 0, 0.75f);
                GetComponent<Toggle>().colors = c;
            }
        }
    }

    public void SetItem(string id) {
        // Loads the prefab from Resources under Prefabs/Items by id and copies the sprite of its
        // first SpriteRenderer into the Image. It then keeps the instance as a child of the
        // background.
        GameObject prefab = Instantiate(Resources.Load("Prefabs/Items/" + id)) as GameObject;

        background.sprite = prefab.GetComponentInChildren<SpriteRenderer>().sprite;
        background.SetNativeSize();

        prefab.transform.parent = background.transform;
    }

    public void Highlight() {
        var position = gameObject.transform.position;
        position = new Vector3(position.x, gameObject.transform.position.y, -10f);
        gameObject.transform.position = position;
        
        highlightAnimation.DOPlayById("scale_up");
        
        particles.SetActive(true);
        particles.GetComponent<ParticleSystem>().Play();
    }

    public void Bounce() {
        highlightAnimation.DOPlayById("bounce");
    }
}
