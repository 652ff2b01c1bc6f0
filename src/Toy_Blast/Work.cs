namespace Toy_Blast
{
    /// <summary>
    /// What a MatrixUpdateObjects entry asks its fixed item to do.
    /// </summary>
    enum Work { RocketToy, BubbleWasher, NutCreate, EggCreate }
}
