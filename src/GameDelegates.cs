// 游戏通用委托

public delegate bool CandyFilterMatch(CandyStatus status);

/// <summary>
/// Filter test on a material's lock state, the counterpart of CandyFilterMatch.
/// </summary>
public delegate bool MatsFilterMatch(MaterialsStatus status);

public delegate void OrderCallback();

public delegate void OrderCallbackWithParam<T>(T param);

public delegate bool QuantityMatch(int inputNum);
