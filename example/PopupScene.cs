// The engine's part: the reward-offers popup scene.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Popup1()
    {
        MainCamera();
        Sound();
        Transform canvas = Obj("Canvas").transform;
        Obj("Contain", canvas);

        // The same prefab object is registered with Resources under PopupItem and is also handed
        // to GetData as ItemPrefab.
        GameObject prefab = Engine.Prefab(Obj("PopupItem"));
        PopupItem item = prefab.AddComponent<PopupItem>();
        item.Share = Art("Share");
        item.Rate = Art("Rate");
        item.Install = Art("Install");
        // This child button gets no listener here.
        ButtonFor("Button", prefab.transform, null);
        item.Img = Picture("Img", prefab.transform, "Icon");
        item.Content = Label("Content", prefab.transform);
        item.TimeView = Label("TimeView", prefab.transform);
        item.PointView = Label("PointView", prefab.transform);
        Resources.Register("PopupItem", prefab);
        Obj<GetData>("GetData").ItemPrefab = prefab;

        ButtonClosePopup close = ButtonFor("Close", canvas, null).gameObject.AddComponent<ButtonClosePopup>();
        // The listener is added after the component exists, so a click calls ButtonCloseClick on
        // the Close button's own component.
        close.GetComponent<Button>().onClick.AddListener(close.ButtonCloseClick);
    }
}
