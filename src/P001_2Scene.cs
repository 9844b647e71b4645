/// <summary>
/// Scene subclass of P001Base whose page number is always P001_2.
/// </summary>
public class P001_2Scene : P001Base
{

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P001_2;
    }
}
