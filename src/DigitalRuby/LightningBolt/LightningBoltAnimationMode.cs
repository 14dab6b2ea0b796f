/*
 * Four modes, None, Random, Loop and PingPong, for playing a lightning bolt's animation.
 */
namespace DigitalRuby.LightningBolt
{
    public enum LightningBoltAnimationMode
    {
        None,
        Random,
        Loop,
        PingPong
    }
}
