/// <summary>
/// One bit per tutorial tip in GameData.TeachPoint; a set bit means the tip is still to be shown.
/// Props use bits 0..7 and fences bits 8..13, so the default 16383 holds all fourteen.
/// </summary>
[System.Flags]
public enum TeachMask
{
    BG = 1,
    WM = 2,
    FT = 4,
    JG = 8,
    MC = 16,
    MN = 32,
    PT = 64,
    SD = 128,
    ICE = 1 << 8,
    MRP = 1 << 9,
    SNK = 1 << 10,
    THO = 1 << 11,
    MRR = 1 << 12,
    CLP = 1 << 13
}
