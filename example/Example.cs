/*
 * Runs one send-and-check round: sends a code to a user built from the arguments, prints the event
 * read back from the channel, then checks args[3] as a code.
 */
#:project ../src/Security.csproj
using GALREVAN.EmailService.Models.IntegrationEvents;
using GALREVAN.Identity._2FAEmail;
using GALREVAN.Identity.DB.Entities;
using System.Threading.Channels;

Channel<EmailSendingEvent> channel = Channel.CreateUnbounded<EmailSendingEvent>();
Email2FaProvider provider = new Email2FaProvider(channel.Writer);
// Needs at least four arguments, or indexing throws IndexOutOfRangeException.
IdmUser user = new IdmUser { UserName = args[0], Email = args[1], EmailConfirmed = true, TwoFactorSecret = args[2] };
await provider.SendOtpEmail(user);
Console.WriteLine(await channel.Reader.ReadAsync());
Console.WriteLine(provider.IsValid(user, args[3]));
