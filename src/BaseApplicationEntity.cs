/*
 * Base class that gives every derived entity a settable ApplicationId Guid.
 */
namespace GALREVAN.Framework.Entities;

public class BaseApplicationEntity
{
    public Guid ApplicationId { get; set; }
}
