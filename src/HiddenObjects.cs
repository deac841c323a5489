/*
 * Holds hidden-object runtime lists and a current item, plus Item.FromJson, which reads id and
 * roomId as strings and parses size into HiddenObjectSizeId with Enum.Parse, which throws
 * ArgumentException for unknown text.
 */
using System.Collections.Generic;

public class HiddenObjects
{
    public Item currentItem;

    public List<Item> availableItems = new List<Item>();
    public List<Item> currentItems = new List<Item>();
    public List<string> itemHistory = new List<string>();

    public class Item
    {
        public string id;
        public string roomId;
        public HiddenObjectSizeId size;

        public static Item FromJson(LitJson.JsonData data)
        {
            return new Item()
            {
                id = (string) data["id"],
                roomId = (string) data["roomId"],
                size = (HiddenObjectSizeId) System.Enum.Parse(typeof(HiddenObjectSizeId), (string) data["size"]),
            };
        }
    }
}
