/*
 * Checks how the multi-GDS sign-on and password-change services turn aggregated host refusals into
 * one text for the agent. Each HostException is matched by its error kind and, for password
 * changes, by its host answer to one of the plug-in's resource messages for that GDS. Answers that
 * match nothing pass through as the host's own text, and other exception types are dropped.
 * Expected texts are built from the same resources, so wording changes in them do not break the
 * tests.
 */
using System;
using System.Resources;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Services;
using Fenvato.TravelData;
using Xunit;

namespace Fenvato.Tests.Plugins.MultiGdsConnectionSettings
{
    // What the sign-on and password change windows tell the agent when the hosts refuse: the
    // host's answers (HostException, by error kind) become the plug-in's messages for each GDS.
    public class HostRefusalMessagesTests
    {
        /// <summary>
        /// Reads the named string from the plug-in's own resource table (located through the
        /// assembly that holds HostException) and fills its first placeholder with the GDS.
        /// </summary>
        private static string Message(string name, Gds gds)
        {
            var resources = new ResourceManager("Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties.Resources", typeof(HostException).Assembly);
            return string.Format(resources.GetString(name), gds);
        }

        /// <summary>
        /// The third argument is only a label built from the GDS name, since nothing here depends
        /// on a real connection.
        /// </summary>
        private static HostException Refusal(string hostAnswer, Gds gds, HostException.MultiGDSErrorType error)
        {
            return new HostException(hostAnswer, gds, gds + " connection", error);
        }

        [Fact]
        public void The_refusals_of_a_password_change_become_one_message_a_line_for_their_gds()
        {
            // Both collaborators are null, which works because building a message and validating a
            // password never touch them.
            var service = new PasswordChangeService(null, null);
            var refusals = new AggregateException(
                Refusal("NEW PASSWORD IS A restricted WORD", Gds.Apollo, HostException.MultiGDSErrorType.ChangePass),
                Refusal("UNABLE TO SIGN ON", Gds.Apollo, HostException.MultiGDSErrorType.LogonFailed),
                Refusal("PASSWORD CHANGE NOT ALLOWED TODAY", Gds.Elsavan, HostException.MultiGDSErrorType.ChangePass),
                Refusal("INVALID - CALL HELP DESK", Gds.Elsavan, HostException.MultiGDSErrorType.ChangePass));

            // Trace: the restricted-word refusal becomes the restricted-word message for Apollo,
            // and the Apollo LogonFailed entry adds no line in a password change. NOT ALLOWED
            // TODAY becomes the not-allowed message for Elsavan, and the unmatched help-desk
            // answer is kept as the host's text.
            string message = service.GetErrorMessageFromChangePasswordExceptions(refusals);

            // The lines are joined with a literal CR LF, in the order of the refusals.
            Assert.Equal(
                Message("VALIDATION_PASS_RESTRICTED_WORD", Gds.Apollo) + "\r\n" + Message("VALIDATION_CHANGE_PASS_NOT_ALLOWED", Gds.Elsavan) + "\r\nINVALID - CALL HELP DESK",
                message);
        }

        [Fact]
        public void A_failed_sign_on_is_told_by_its_kind_and_other_errors_by_the_host_answer()
        {
            var service = new SignOnService(null, null, new PasswordChangeService(null, null));
            var failures = new AggregateException(
                Refusal("PASSWORD WE HAVE ON FILE IS DIFFERENT", Gds.Elsavan, HostException.MultiGDSErrorType.LogonFailed),
                new InvalidOperationException("not a host answer"),
                Refusal("NEW PASSWORD MAY NOT REUSE AN OLD ONE", Gds.Apollo, HostException.MultiGDSErrorType.ChangePass),
                Refusal("USER IS LOCKED", Gds.Apollo, HostException.MultiGDSErrorType.UserLocked));

            // Trace: LogonFailed gives the incorrect sign-on message for Elsavan. The
            // InvalidOperationException is skipped because it is not a HostException. The reuse
            // refusal of kind ChangePass maps to the previous-password message, and UserLocked
            // falls back to its host answer.
            string message = service.GetErrorMessageFromSignOnExceptions(failures);

            Assert.Equal(
                string.Join(Environment.NewLine, Message("EXCEPTION_SIGN_ON_INCORRECT", Gds.Elsavan), Message("VALIDATION_PASS_PREVIOUS_PASS", Gds.Apollo), "USER IS LOCKED"),
                message);
        }

        [Fact]
        public void A_password_has_8_to_10_letters_and_digits_of_both_kinds_and_a_keyword_up_to_6_capitals_or_digits()
        {
            var service = new PasswordChangeService(null, null);

            // Eight characters, mixing letters and digits, is the shortest valid password.
            Assert.True(service.IsValidPassword("abc12345"));
            // Seven characters is too short.
            Assert.False(service.IsValidPassword("abc1234"));
            // Letters alone fail even at nine characters.
            Assert.False(service.IsValidPassword("abcdefghi"));
            // Digits alone fail.
            Assert.False(service.IsValidPassword("12345678"));
            // Eleven characters is one over the ten allowed.
            Assert.False(service.IsValidPassword("abc12345678"));
            Assert.True(service.IsValidKeyword("AB12"));
            // Lowercase letters are refused in a keyword.
            Assert.False(service.IsValidKeyword("ab12"));
            // Seven characters is one over the six a keyword may have.
            Assert.False(service.IsValidKeyword("ABC1234"));
        }
    }
}
