/*
 * User entity holding a name, an email address, an email-confirmed flag and the secret its
 * two-factor codes depend on.
 */
using GALREVAN.Framework.Entities;

namespace GALREVAN.Identity.DB.Entities;

public class IdmUser : BaseApplicationEntity
{
    public string UserName { get; set; }
    public string Email { get; set; }
    public bool EmailConfirmed { get; set; }
    public string TwoFactorSecret { get; set; }
}
