/// <summary>
/// Scene subclass of P001Base whose page number is always P001_4.
/// </summary>
public class P001_4Scene : P001Base
{

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P001_4;
    }
}
