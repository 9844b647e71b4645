/// <summary>
/// Callback delegates: no argument, an int, a float or a string.
/// </summary>
public delegate void ED_Void();

public delegate void ED_Void_I(int value);

public delegate void ED_Void_F(float value);

public delegate void ED_Void_S(string value);
