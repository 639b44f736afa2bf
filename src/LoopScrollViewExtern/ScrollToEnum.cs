namespace LoopScrollViewExtern
{
    // Where ScrollToItem puts the entry in the viewport.
    public enum ScrollToEnum
    {
        Top,
        Middle,
        Down,
    }
}
