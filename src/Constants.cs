/// <summary>
/// Holds the hook fire cooldown, in seconds, that Player checks between shots.
/// </summary>
static class Constants
{
    public const float fireTime = 1.5f;
}
