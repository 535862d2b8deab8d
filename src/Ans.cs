/// <summary>
/// Value type holding three integer answers; Same is true when all three fields match.
/// </summary>
public struct Ans
{
    public int ans1;
    public int ans2;
    public int ans3;

    public Ans(int _ans1, int _ans2, int _ans3)
    {
        ans1 = _ans1;
        ans2 = _ans2;
        ans3 = _ans3;
    }

    public bool Same(Ans a)
    {
        return a.ans1 == ans1 && a.ans2 == ans2 && a.ans3 == ans3;
    }
}
