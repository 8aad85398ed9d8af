/*
 * Adapts a parameterless action to the generic command with a lambda that drops the parameter; a
 * null action throws ArgumentNullException.
 */
using System;

namespace Welletec.Pilot.SDK.Controls3.Commands
{
    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute)
            : base(_ => execute())
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }
        }
    }
}
