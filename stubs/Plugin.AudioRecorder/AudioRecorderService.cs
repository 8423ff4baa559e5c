// Stands in for Plugin.AudioRecorder.AudioRecorderService: there is no microphone, so it records
// silence into a real WAV file in the temp folder (16-bit PCM, mono, 16 kHz) for as long as the
// recording runs, and hands the file's path on when it stops, as the plugin does. It always
// records until StopRecording: the automatic stops (on silence, after a timeout) are not made
// here; the app turns both off.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.AudioRecorder
{
    public class AudioRecorderService
    {
        private const int SampleRate = 16000;
        private const short Channels = 1;
        private const short BitsPerSample = 16;
        private const int BlockAlign = Channels * BitsPerSample / 8;

        private readonly string _filePath = Path.Combine(Path.GetTempPath(), $"audio-recording-{Guid.NewGuid():N}.wav");

        private CancellationTokenSource _stop;
        private Task _recording;
        private TaskCompletionSource<string> _recordTask;

        public bool StopRecordingOnSilence { get; set; } = true;

        public bool StopRecordingAfterTimeout { get; set; } = true;

        public bool IsRecording { get; private set; }

        public event EventHandler<string> AudioInputReceived;

        /// <summary>
        /// Starts recording; the returned inner task ends with the file's path once the recording
        /// is stopped (null when it was stopped without keeping the audio).
        /// </summary>
        public async Task<Task<string>> StartRecording()
        {
            // A recording still being finished uses the same file, so it must end first.
            if (_recording != null && !IsRecording)
            {
                try
                {
                    await _recording;
                }
                catch (Exception)
                {
                    // Its failure was already handed to the caller that stopped it.
                }
            }

            if (IsRecording)
            {
                throw new InvalidOperationException("A recording is already running.");
            }

            var file = new FileStream(_filePath, FileMode.Create, FileAccess.Write, FileShare.Read);
            WriteHeader(file, 0);
            _stop = new CancellationTokenSource();
            _recordTask = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            IsRecording = true;

            CancellationToken token = _stop.Token;
            _recording = Task.Run(() => RecordSilenceAsync(file, token));

            Console.WriteLine("!!! screen: recording...");
            return _recordTask.Task;
        }

        /// <summary>
        /// Stops recording and finishes the file. With continueProcessing the path is handed on
        /// through AudioInputReceived and the inner task; without it the audio is thrown away.
        /// </summary>
        public async Task StopRecording(bool continueProcessing = true)
        {
            if (!IsRecording)
            {
                return;
            }

            IsRecording = false;
            CancellationTokenSource stop = _stop;
            TaskCompletionSource<string> recordTask = _recordTask;

            stop.Cancel();
            try
            {
                await _recording;
            }
            catch (Exception ex)
            {
                recordTask.TrySetException(ex);
                throw;
            }
            finally
            {
                stop.Dispose();
                Console.WriteLine("!!! screen: recording stopped");
            }

            if (continueProcessing)
            {
                AudioInputReceived?.Invoke(this, _filePath);
                recordTask.TrySetResult(_filePath);
            }
            else
            {
                File.Delete(_filePath);
                recordTask.TrySetResult(null);
            }
        }

        // Appends silent samples as real time passes, then writes the final sizes into the header
        // and closes the file.
        private static async Task RecordSilenceAsync(FileStream file, CancellationToken stop)
        {
            using (file)
            {
                await WriteSilenceAsync(file, stop).ConfigureAwait(false);
            }
        }

        private static async Task WriteSilenceAsync(FileStream file, CancellationToken stop)
        {
            var clock = Stopwatch.StartNew();
            var silence = new byte[SampleRate / 10 * BlockAlign];
            long samplesWritten = 0;

            while (true)
            {
                bool stopping = stop.IsCancellationRequested;
                long samplesDue = (long)(clock.Elapsed.TotalSeconds * SampleRate);
                while (samplesWritten < samplesDue)
                {
                    int count = (int)Math.Min(samplesDue - samplesWritten, silence.Length / BlockAlign);
                    await file.WriteAsync(silence, 0, count * BlockAlign).ConfigureAwait(false);
                    samplesWritten += count;
                }

                if (stopping)
                {
                    break;
                }

                try
                {
                    await Task.Delay(100, stop).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    // Stop was asked for: the loop writes the last samples and ends.
                }
            }

            file.Position = 0;
            WriteHeader(file, samplesWritten * BlockAlign);
            await file.FlushAsync().ConfigureAwait(false);
        }

        private static void WriteHeader(Stream stream, long dataBytes)
        {
            using (var writer = new BinaryWriter(stream, Encoding.ASCII, true))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write((uint)(36 + dataBytes));
                writer.Write(Encoding.ASCII.GetBytes("WAVE"));
                writer.Write(Encoding.ASCII.GetBytes("fmt "));
                writer.Write(16);
                writer.Write((short)1);
                writer.Write(Channels);
                writer.Write(SampleRate);
                writer.Write(SampleRate * BlockAlign);
                writer.Write((short)BlockAlign);
                writer.Write(BitsPerSample);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write((uint)dataBytes);
            }
        }
    }
}
