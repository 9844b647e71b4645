/// <summary>
/// The game's scenes; each name is also the scene's name. P001..P009 carry their own numbers, the
/// only pages that choose a next scene (PMiniGame) and that the home carousel flies hearts from.
/// </summary>
public enum PageNumber
{
    None = -1,
    Main = 0,
    P001 = 1,
    P002 = 2,
    P003 = 3,
    P004 = 4,
    P005 = 5,
    P006 = 6,
    P007 = 7,
    P008 = 8,
    P009 = 9,
    P013 = 13,
    P014 = 14,
    P021 = 21,
    P022 = 22,
    P025 = 25,
    P001_1 = 26,
    P001_2 = 27,
    P001_3 = 28,
    P001_4 = 29,
    TitleCg = 30,
}
