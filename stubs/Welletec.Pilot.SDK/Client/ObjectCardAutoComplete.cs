/*
 * Stand-in for the client program's card: Fill keeps each value as one of the card's other fields,
 * and the transition manager holds nothing.
 */
using System.Collections.Generic;

namespace Welletec.Pilot.SDK.Stubs
{
    public class ObjectCardAutoComplete : IObjectCardAutoComplete
    {
        public Dictionary<string, object> Fields { get; } = new();

        public void Fill(string attributeName, object value) => Fields[attributeName] = value;
    }

    public class TransitionManager : ITransitionManager
    {
    }
}
