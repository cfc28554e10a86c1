/*
 * Generates and checks time-based one-time passwords from a user's two-factor secret, and emails a
 * freshly generated code. SendOtpEmail rejects users without a confirmed email, then wraps the
 * code as an email event and writes it to the channel given at construction, so actual delivery is
 * left to whatever reads that channel.
 */
using GALREVAN.EmailService.Models.IntegrationEvents;
using GALREVAN.Framework.OneTimePassword;
using GALREVAN.Identity.DB.Entities;
using System.Security.Authentication;
using GALREVAN.Identity._2FA;
using System.Threading.Channels;

namespace GALREVAN.Identity._2FAEmail;

public class Email2FaProvider : ITwoFactorAuthenticationProvider
{

    /// <summary>
    /// Passed as the step to both generation and validation; a code only validates against the same
    /// step it was generated with.
    /// </summary>
    private int TimeStep = 300;

    private readonly ChannelWriter<EmailSendingEvent> EmailChannel;

    public Email2FaProvider(ChannelWriter<EmailSendingEvent> emailChannel)
    {
        EmailChannel = emailChannel;
    }

    public bool IsValid(IdmUser user, string otp)
    {
        return TimeBasedOneTimePassword.IsValid(user.TwoFactorSecret, otp, TimeStep);
    }

    public string GenerateOtp(IdmUser user)
    {
        return TimeBasedOneTimePassword.GetOTP(user.TwoFactorSecret, TimeStep);
    }

    public virtual async Task SendOtpEmail(IdmUser user)
    {
        if (!user.EmailConfirmed)
        {
            // Thrown before any code is generated, so nothing is queued.
            throw new AuthenticationException("EmailIsNotConfirmed");
        }

        string otp = GenerateOtp(user);

        EmailSendingEvent emailSendingEvent = new EmailSendingEvent(
                                                                       user.ApplicationId,
                                                                       "noreply@mail.example",
                                                                       user.Email,
                                                                       user.UserName + " OTP",
                                                                       otp,
                                                                       Guid.NewGuid(),
                                                                       "SendingEmail",
                                                                       DateTime.Now
                                                                    );
        // Completes once the channel accepts the event, not when the email is sent.
        await EmailChannel.WriteAsync(emailSendingEvent);
    }
}
