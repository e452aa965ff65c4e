public enum ItemType
{
    FISH,
    ACCESSORY
}
