/// <summary>
/// Scene subclass of P001Base whose page number is always P001_3.
/// </summary>
public class P001_3Scene : P001Base 
{

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P001_3;
    }
}
