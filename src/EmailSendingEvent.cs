/*
 * Immutable record describing one email to send, with sender, recipient, subject, body and event
 * metadata.
 */
namespace GALREVAN.EmailService.Models.IntegrationEvents;

public record EmailSendingEvent(Guid ApplicationId, string From, string To, string Subject, string Body, Guid EventId, string EventName, DateTime CreationDate);
