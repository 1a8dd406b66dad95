using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// A message received on the program's pipe (a command line of another copy).
    /// </summary>
    public class RecivedMessageEventArgs : EventArgs
    {
        public RecivedMessageEventArgs(string message)
        {
            this.Message = message;
        }

        public string Message { get; private set; }
    }

    /// <summary>
    /// Hands the messages the pipe server receives on to the program.
    /// </summary>
    public class PipeProxy
    {
        public event EventHandler<RecivedMessageEventArgs> RecivedMessage;

        internal void OnMessage(string message)
        {
            var handler = this.RecivedMessage;
            if (handler != null)
            {
                handler(this, new RecivedMessageEventArgs(message));
            }
        }
    }

    /// <summary>
    /// The named pipe the running program listens on: another copy started with ENTRY=, BROWSER=
    /// or ACTION= sends its argument there, one line per connection, and gets "OK" back.
    /// </summary>
    public class PipeServer
    {
        private Thread listener;

        public string PipeName { get; set; }

        public PipeProxy PipeProxy { get; set; }

        public void Start()
        {
            this.listener = new Thread(this.Listen) { IsBackground = true, Name = "SmartpointPipeServer" };
            this.listener.Start();
        }

        private void Listen()
        {
            while (true)
            {
                try
                {
                    using (var pipe = new NamedPipeServerStream(PipeNames.Local(this.PipeName), PipeDirection.InOut, 1))
                    {
                        pipe.WaitForConnection();
                        var reader = new StreamReader(pipe);
                        var writer = new StreamWriter(pipe) { AutoFlush = true };
                        string message = reader.ReadLine();
                        if (message != null && this.PipeProxy != null)
                        {
                            this.PipeProxy.OnMessage(message);
                        }

                        writer.WriteLine("OK");
                        pipe.WaitForPipeDrain();
                    }
                }
                catch (IOException ex)
                {
                    Tracing.LogWarning("Pipe server: " + ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// Sends a message to the running program's pipe.
    /// </summary>
    public class PipeClient
    {
        private NamedPipeClientStream pipe;

        public delegate void MessageReceivedHandler(string message);

        public event MessageReceivedHandler MessageReceived;

        public string PipeName { get; set; }

        public void Connect()
        {
            this.pipe = new NamedPipeClientStream(".", PipeNames.Local(this.PipeName), PipeDirection.InOut);
            this.pipe.Connect();
        }

        /// <summary>
        /// Sends <paramref name="message"/> and raises MessageReceived with the answer.
        /// </summary>
        public void SendMessage(string message)
        {
            var writer = new StreamWriter(this.pipe) { AutoFlush = true };
            var reader = new StreamReader(this.pipe);
            writer.WriteLine(message);
            string answer = reader.ReadLine();
            var handler = this.MessageReceived;
            if (handler != null)
            {
                handler(answer);
            }
        }
    }

    internal static class PipeNames
    {
        private const string Prefix = @"\\.\pipe\";

        /// <summary>
        /// The pipe name without the \\.\pipe\ prefix the pipe streams add themselves.
        /// </summary>
        internal static string Local(string name)
        {
            return name != null && name.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase) ? name.Substring(Prefix.Length) : name;
        }
    }
}
