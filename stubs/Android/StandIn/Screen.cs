// Stand-in for the phone's screen: standard output. One line for each page that appears,
// toast, loading dialog, alert, prompt, file pick and sound. Alerts, prompts and file picks
// wait for an answer given here (by a test, or by the person running the launcher).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace StandIn
{
    public static class Screen
    {
        static readonly List<string> _lines = new List<string>();
        static readonly Queue<TaskCompletionSource<string>> _questions = new Queue<TaskCompletionSource<string>>();

        public static void Show(string line)
        {
            lock (_lines)
                _lines.Add(line);
            Console.WriteLine(line);
        }

        public static string[] Lines
        {
            get { lock (_lines) return _lines.ToArray(); }
        }

        /// <summary>Shows the question and waits for its answer; answers are taken in order.</summary>
        public static Task<string> Ask(string line)
        {
            var answer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (_lines)
                _questions.Enqueue(answer);
            Show(line);
            return answer.Task;
        }

        public static int Waiting
        {
            get { lock (_lines) return _questions.Count; }
        }

        /// <summary>Answers the oldest open question: "accept" or the accept text takes an alert; null cancels a prompt or file pick.</summary>
        public static void Answer(string answer)
        {
            TaskCompletionSource<string> question;
            lock (_lines)
            {
                if (_questions.Count == 0)
                    throw new InvalidOperationException("nothing waits for an answer");
                question = _questions.Dequeue();
            }
            Show("answer: " + (answer ?? "(cancel)"));
            question.SetResult(answer);
        }
    }
}
