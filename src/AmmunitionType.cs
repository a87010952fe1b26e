/*
 * Names five ammunition kinds; Projectile is value zero, so it is the default.
 */
namespace FarseerPhysics
{
    public enum AmmunitionType
    {
        Projectile,
        CableBullet,
        Rocket,
        Grenade,
        Blade
    }
}
