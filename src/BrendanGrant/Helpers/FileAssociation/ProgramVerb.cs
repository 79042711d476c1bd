/*
 * Holds a verb name and its command string, both set once by the constructor and exposed only
 * through read-only getters.
 */
namespace BrendanGrant.Helpers.FileAssociation
{
    public class ProgramVerb
    {
        private string command;
        private string name;

        public string Command { get { return command; } }
        public string Name { get { return name; } }

        public ProgramVerb(string name, string command)
        {
            this.name = name;
            this.command = command;
        }
    }
}
