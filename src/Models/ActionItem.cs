/*
 * Mutable pair of a display name and the command to execute for it.
 */
using System.Windows.Input;

namespace ZALVIREX.Resources.Models
{
    public class ActionItem
    {

        public string Name { get; set; }
        public ICommand Command { get; set; }
        public ActionItem(string name, ICommand command)
        {
            Name = name;
            Command = command;
        }
    }
}
