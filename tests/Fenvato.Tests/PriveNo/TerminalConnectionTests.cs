/*
 * Tests drive a TerminalConnection against a GatewayHost over the loopback address, with each test
 * playing the host's side of the session. Connect opens the terminal and has the host accept it.
 * The host then sends a Challenge, reads the terminal's challenge response and answers with Accept
 * or Reject before any data flows. Event handlers signal ManualResetEvents, and every wait is
 * capped at ten seconds so that a missing event fails the test instead of hanging it. In the
 * encrypted tests a key exchange comes between the challenge and the response, and the host
 * encrypts and decrypts every payload after that.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using global::PriveNo;
using Xunit;

namespace Fenvato.Tests.PriveNo
{
    public class TerminalConnectionTests
    {
        /// <summary>
        /// RemotePort is set to the host's port before Open so the terminal connects to this host.
        /// AcceptClient follows Open so the host side is bound to this terminal's connection.
        /// </summary>
        private static TerminalConnection Connect(GatewayHost host, EncryptionStatus encryption)
        {
            // The workstation "WS1234" and pool "POOL1" given here are what the first test expects
            // to find in the challenge response.
            var terminal = new TerminalConnection("127.0.0.1", "WS1234", "POOL1", encryption, string.Empty, string.Empty);
            terminal.RemotePort = host.Port;
            terminal.Open();
            host.AcceptClient();
            return terminal;
        }

        [Fact]
        public void Opens_a_session_sends_a_command_and_receives_the_host_reply()
        {
            using (var host = new GatewayHost())
            {
                var wiredUp = new ManualResetEvent(false);
                var replied = new ManualResetEvent(false);
                int leid = 0;
                string reply = null;
                var terminal = Connect(host, EncryptionStatus.NotEncrypted);
                // The handlers are attached before the host sends anything, so no wired-up or
                // message event can fire unobserved.
                terminal.TerminalWiredUpEvent += (s, id) => { leid = id; wiredUp.Set(); };
                terminal.MessageReceivedEvent += (s, e) =>
                {
                    // GetData returns a buffer in which only the Offset..Offset+Length slice is
                    // the message, so the reply is decoded from that slice alone.
                    reply = Encoding.ASCII.GetString(e.GetData(), (int)e.Offset, (int)e.Length);
                    replied.Set();
                };

                host.Send(GatewayHost.Challenge, "");
                uint type;
                string response = Encoding.Default.GetString(host.Receive(out type));
                Assert.Equal(GatewayHost.ChallengeResponse, type);
                Assert.Contains("<pool _type=\"LPSTR\">POOL1</pool>", response);
                Assert.Contains("<workstation _type=\"LPSTR\">WS1234</workstation>", response);

                // The Gcid in the Accept body (4660) is the id that TerminalWiredUpEvent passes
                // on, and the terminal's Status becomes Registered.
                host.Send(GatewayHost.Accept, "<Root><Gcid _type=\"ULONG\">4660</Gcid></Root>");
                Assert.True(wiredUp.WaitOne(10000));
                Assert.Equal(4660, leid);
                Assert.Equal(TerminalStatus.Registered, terminal.Status);

                // Data the terminal sends arrives with type Data2, while the host's replies go out
                // as Data.
                terminal.Send(Encoding.ASCII.GetBytes("ZUCOV SYSN"));
                string command = Encoding.ASCII.GetString(host.Receive(out type));
                Assert.Equal(GatewayHost.Data2, type);
                host.Send(GatewayHost.Data, "> " + command + " OK");

                Assert.True(replied.WaitOne(10000));
                Assert.Equal("> ZUCOV SYSN OK", reply);
                terminal.Dispose();
            }
        }

        [Fact]
        public void Encrypts_the_session_after_the_key_exchange()
        {
            using (var host = new GatewayHost())
            {
                var wiredUp = new ManualResetEvent(false);
                var replied = new ManualResetEvent(false);
                string reply = null;
                var terminal = Connect(host, EncryptionStatus.NeedsEncrypting);
                terminal.TerminalWiredUpEvent += (s, id) => wiredUp.Set();
                terminal.MessageReceivedEvent += (s, e) =>
                {
                    reply = Encoding.ASCII.GetString(e.GetData(), (int)e.Offset, (int)e.Length);
                    replied.Set();
                };

                host.Send(GatewayHost.Challenge, "");
                uint type;
                // With NeedsEncrypting, the terminal answers the challenge first with a key
                // exchange. The host answers it, and only then does the challenge response arrive,
                // already encrypted.
                host.AnswerKeyExchange(host.Receive(out type));

                string response = host.Decrypt(host.Receive(out type));
                Assert.Equal(GatewayHost.ChallengeResponse, type);
                Assert.Contains("<workstation _type=\"LPSTR\">WS1234</workstation>", response);
                host.Send(GatewayHost.Accept, host.Encrypt("<Root><Gcid _type=\"ULONG\">7</Gcid></Root>"));
                Assert.True(wiredUp.WaitOne(10000));
                // By the time the terminal is wired up, its EncryptStatus has moved from
                // NeedsEncrypting to Encrypted.
                Assert.Equal(EncryptionStatus.Encrypted, terminal.EncryptStatus);

                terminal.Send(Encoding.ASCII.GetBytes("*R"));
                string command = host.Decrypt(host.Receive(out type));
                Assert.Equal("*R", command);
                host.Send(GatewayHost.Data, host.Encrypt("NO PNR PRESENT"));

                Assert.True(replied.WaitOne(10000));
                Assert.Equal("NO PNR PRESENT", reply);
                terminal.Dispose();
            }
        }

        [Fact]
        public void Frames_a_message_with_the_protocol_guid()
        {
            using (var host = new GatewayHost())
            {
                var terminal = Connect(host, EncryptionStatus.NotEncrypted);
                host.Send(GatewayHost.Challenge, "");
                uint type;
                // The challenge response is read only to capture the header of a frame the
                // terminal built.
                host.Receive(out type);

                byte[] guidD4 = new byte[8];
                // Bytes 8 to 15 of that header are compared with the fixed eight bytes that every
                // frame must carry.
                Array.Copy(host.Header, 8, guidD4, 0, 8);
                Assert.Equal(new byte[] { 0x95, 0xDE, 0x40, 0, 0x11, 0x50, 0, 0x35 }, guidD4);
                terminal.Dispose();
            }
        }

        [Fact]
        public void A_message_that_cannot_be_built_is_not_sent()
        {
            using (var host = new GatewayHost())
            {
                var wiredUp = new ManualResetEvent(false);
                var terminal = Connect(host, EncryptionStatus.NotEncrypted);
                terminal.TerminalWiredUpEvent += (s, id) => wiredUp.Set();
                host.Send(GatewayHost.Challenge, "");
                uint type;
                host.Receive(out type);
                host.Send(GatewayHost.Accept, "<Root><Gcid _type=\"ULONG\">1</Gcid></Root>");
                Assert.True(wiredUp.WaitOne(10000));

                // Offset 0 with length 5 runs past the 2-byte array, so no frame is sent. The
                // Receive below then gets the second message, "*R"; if the first had gone out,
                // Receive would have returned it instead.
                terminal.Send(Encoding.ASCII.GetBytes("*R"), 0, 5, FormattingTypes.None);
                terminal.Send(Encoding.ASCII.GetBytes("*R"));
                Assert.Equal("*R", Encoding.ASCII.GetString(host.Receive(out type)));
                terminal.Dispose();
            }
        }

        [Fact]
        public void Encrypts_only_the_given_part_of_the_data_and_a_message_without_data()
        {
            using (var host = new GatewayHost())
            {
                var wiredUp = new ManualResetEvent(false);
                var terminal = Connect(host, EncryptionStatus.NeedsEncrypting);
                terminal.TerminalWiredUpEvent += (s, id) => wiredUp.Set();
                host.Send(GatewayHost.Challenge, "");
                uint type;
                host.AnswerKeyExchange(host.Receive(out type));
                // The encrypted challenge response is read and discarded.
                host.Receive(out type);
                host.Send(GatewayHost.Accept, host.Encrypt("<Root><Gcid _type=\"ULONG\">7</Gcid></Root>"));
                Assert.True(wiredUp.WaitOne(10000));

                // Only the two bytes from offset 2 of "XX*R" are encrypted and sent, so the host
                // decrypts "*R".
                terminal.Send(Encoding.ASCII.GetBytes("XX*R"), 2, 2, FormattingTypes.None);
                Assert.Equal("*R", host.Decrypt(host.Receive(out type)));
                // Null data with zero length still produces a frame, which decrypts to an empty
                // string.
                terminal.Send(null, 0, 0, FormattingTypes.None);
                Assert.Equal(string.Empty, host.Decrypt(host.Receive(out type)));
                terminal.Dispose();
            }
        }

        [Fact]
        public void A_host_reject_disposes_the_terminal_with_the_reason()
        {
            using (var host = new GatewayHost())
            {
                var disposed = new ManualResetEvent(false);
                // Starting from Undefined shows that the disposed event set the reason.
                TerminalMessageType reason = TerminalMessageType.Undefined;
                var terminal = Connect(host, EncryptionStatus.NotEncrypted);
                terminal.TerminalDisposedEvent += (s, e) => { reason = e.RejectReason; disposed.Set(); };

                host.Send(GatewayHost.Challenge, "");
                uint type;
                host.Receive(out type);
                // After a Reject, the terminal disposes itself and reports OSI_REJECT, which is
                // why this test does not call Dispose.
                host.Send(GatewayHost.Reject, "");

                Assert.True(disposed.WaitOne(10000));
                Assert.Equal(TerminalMessageType.OSI_REJECT, reason);
            }
        }

        [Fact]
        public void A_message_with_a_wrong_trailer_is_reported_as_an_error()
        {
            using (var host = new GatewayHost())
            {
                var failed = new ManualResetEvent(false);
                Exception error = null;
                var terminal = Connect(host, EncryptionStatus.NotEncrypted);
                terminal.TerminalErrorEvent += (s, e) => { error = e.GetException(); failed.Set(); };

                // The third argument is a 16-byte trailer that replaces the one the host would
                // write. The terminal reports the frame through TerminalErrorEvent as
                // ClientInterfaceSentInvalidMsgException.
                host.Send(GatewayHost.Data, Encoding.ASCII.GetBytes("DATA"), new byte[16]);

                Assert.True(failed.WaitOne(10000));
                Assert.IsType<ClientInterfaceSentInvalidMsgException>(error);
                terminal.Dispose();
            }
        }
    }
}
