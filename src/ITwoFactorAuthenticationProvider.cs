/*
 * Empty marker interface that declares no members for implementers to provide.
 */
namespace GALREVAN.Identity._2FA;

public interface ITwoFactorAuthenticationProvider
{
}
