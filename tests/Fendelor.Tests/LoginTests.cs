/*
 * Drives the app through an AppSession to check logging in: valid credentials lead to the start
 * screen and then the dashboard, and the login lasts until log-out. A wrong password or a stopped
 * API keeps the user on the login page. Each assertion reads the screen text returned by Screen,
 * Do or Start, whose first line names the page shown.
 */
using Xunit;

namespace Fendelor.Tests
{
    public class LoginTests
    {
        [Fact]
        public void LogInReachesTheDashboardStaysLoggedInAndLogsOut()
        {
            using (var session = new AppSession())
            {
                // A fresh session opens on the login page before any input.
                Assert.StartsWith("== LoginPage", session.Screen);
                session.Do("type EmailID " + AppSession.Email);
                session.Do("type Password " + AppSession.Password);
                string welcome = session.Do("tap LoginTab");
                Assert.Contains("Login successful.", welcome);
                Assert.StartsWith("== StartUp", welcome);
                Assert.Contains("\"Anna Berg\"", welcome);

                string dashboard = session.Do("tap DashaboardTab");
                Assert.StartsWith("== Dashboard", dashboard);
                Assert.Contains("agentName \"Anna Berg\"", dashboard);

                // Start lands on the dashboard while logged in and on the login page after
                // log-out, so the stored login decides the first screen.
                Assert.StartsWith("== Dashboard", session.Start());

                session.Do("tap TapMore");
                string login = session.Do("tap TapLogOut");
                Assert.StartsWith("== LoginPage", login);
                Assert.StartsWith("== LoginPage", session.Start());
            }
        }

        [Fact]
        public void WrongPasswordOrNoServerStaysOnTheLoginPage()
        {
            using (var session = new AppSession())
            {
                session.Do("type EmailID " + AppSession.Email);
                session.Do("type Password not-the-password");
                string screen = session.Do("tap LoginTab");
                Assert.Contains("Invalid Username OR Password, Please try again.", screen);
                Assert.StartsWith("== LoginPage", screen);
                // The login page is the root, so back has nowhere to go.
                Assert.Contains("-- back: nothing left to go back to", session.Do("back"));

                // With the API stopped, the same tap gives the generic failure toast instead of
                // the credential message.
                session.StopApi();
                screen = session.Do("tap LoginTab");
                Assert.Contains("-- toast: Something went wrong, please try again.", screen);
                Assert.StartsWith("== LoginPage", screen);
            }
        }
    }
}
