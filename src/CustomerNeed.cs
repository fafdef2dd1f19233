/// <summary>
/// Immutable pair of a goods name and a requested count.
/// </summary>
public class CustomerNeed 
{
    public string Goods
    {
        get;
    }

    public int Number
    {
        get;
    }

    public CustomerNeed ( string goods ,int number)
    {
        Goods = goods;
        Number = number;
    }
}
