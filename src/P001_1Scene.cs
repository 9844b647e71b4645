/// <summary>
/// Scene subclass of P001Base whose page number is always P001_1.
/// </summary>
public class P001_1Scene : P001Base 
{

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P001_1;
    }
}
