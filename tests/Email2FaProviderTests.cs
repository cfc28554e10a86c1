/*
 * xUnit tests that drive Email2FaProvider through an unbounded channel. A confirmed user gets
 * exactly one event addressed to them, and its body validates against the current secret. An
 * unconfirmed user causes an AuthenticationException, and nothing is queued.
 */
using GALREVAN.EmailService.Models.IntegrationEvents;
using GALREVAN.Identity._2FAEmail;
using GALREVAN.Identity.DB.Entities;
using System.Security.Authentication;
using System.Threading.Channels;
using Xunit;

namespace Security.Tests;

public class Email2FaProviderTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test starts with its own empty
    /// channel.
    /// </summary>
    private readonly Channel<EmailSendingEvent> Events = Channel.CreateUnbounded<EmailSendingEvent>();

    [Fact]
    public async Task SendOtpEmailHandsOnACodeForTheCurrentSecret()
    {
        Email2FaProvider provider = new Email2FaProvider(Events.Writer);
        IdmUser user = new IdmUser { UserName = "ann", Email = "ann@x.example", EmailConfirmed = true, TwoFactorSecret = "one" };

        await provider.SendOtpEmail(user);

        Assert.True(Events.Reader.TryRead(out EmailSendingEvent sent));
        Assert.False(Events.Reader.TryRead(out _));
        Assert.Equal("ann@x.example", sent.To);
        Assert.Equal("ann OTP", sent.Subject);
        Assert.True(provider.IsValid(user, sent.Body));
        // Changing the secret must make the same code fail, which shows that validation depends on
        // the secret.
        user.TwoFactorSecret = "two";
        Assert.False(provider.IsValid(user, sent.Body));
    }

    [Fact]
    public async Task UnconfirmedEmailGetsNoCode()
    {
        Email2FaProvider provider = new Email2FaProvider(Events.Writer);
        // EmailConfirmed keeps its default of false, which is the case being tested.
        IdmUser user = new IdmUser { UserName = "ann", Email = "ann@x.example", TwoFactorSecret = "one" };

        await Assert.ThrowsAsync<AuthenticationException>(() => provider.SendOtpEmail(user));
        Assert.False(Events.Reader.TryRead(out _));
    }
}
