/// <summary>Loads a long list a page at a time: currentCount items are loaded so far.</summary>
public class ScrollRectPageLoad
{
    readonly int perPageCount;

    public int currentCount;

    public ScrollRectPageLoad(int perPageCount)
    {
        this.perPageCount = perPageCount;
    }

    /// <summary>How many of the count items the next page loads.</summary>
    public int GetPageCount(int count)
    {
        int left = count - currentCount;
        if (left <= 0)
        {
            return 0;
        }
        return left < perPageCount ? left : perPageCount;
    }
}
