public enum UIItemState
{
    locked,
    unlocked,
    used
}
