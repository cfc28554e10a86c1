/*
 * Wraps OtpNet's Totp to create and check time-based codes. The key is the UTF-8 bytes of the
 * secret text, and each window lasts timeStep seconds.
 */
using OtpNet;
using System.Text;

namespace GALREVAN.Framework.OneTimePassword;

public static class TimeBasedOneTimePassword
{
    public static string GetOTP(string secret, int timeStep)
    {
        return new Totp(Encoding.UTF8.GetBytes(secret), timeStep).ComputeTotp();
    }

    public static bool IsValid(string secret, string otp, int timeStep)
    {
        return new Totp(Encoding.UTF8.GetBytes(secret), timeStep).VerifyTotp(otp, out _);
    }
}
