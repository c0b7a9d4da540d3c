// Stand-in record of one Facebook.Unity.FB.LogAppEvent call (the stand-in keeps what the SDK would send).
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    /// <summary>An app event as logged: its name, value to sum and a copy of its parameters.</summary>
    public class LoggedAppEvent
    {
        public LoggedAppEvent(string name, float? valueToSum, Dictionary<string, object> parameters)
        {
            Name = name;
            ValueToSum = valueToSum;
            Parameters = parameters == null
                ? new Dictionary<string, object>()
                : new Dictionary<string, object>(parameters);
        }

        public string Name { get; }
        public float? ValueToSum { get; }
        public IReadOnlyDictionary<string, object> Parameters { get; }

        /// <summary>For example "Score {Score=12}".</summary>
        public override string ToString()
        {
            string text = Name;
            if (ValueToSum.HasValue)
                text += " " + ValueToSum.Value;
            if (Parameters.Count > 0)
                text += " {" + string.Join(", ", Parameters.Select(p => p.Key + "=" + p.Value)) + "}";
            return text;
        }
    }
}
