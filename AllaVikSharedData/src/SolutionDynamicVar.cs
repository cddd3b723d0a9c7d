/*
 * Names a regular-expression pattern and gives it an id, set by constructor or through the
 * properties.
 */
namespace AllaVik.Shared.Data
{
    public class SolutionDynamicVar
    {
        public SolutionDynamicVar(int id, string name, string regEx)
        {
            this.id = id;
            this.name = name;
            this.regEx = regEx;
        }

        public SolutionDynamicVar(){}

        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string regEx;

        public string RegEx
        {
            get { return regEx; }
            set { regEx = value; }
        }

        /// <summary>
        /// String conversion shows only the name, without the id or pattern, and gives null when no
        /// name was set.
        /// </summary>
        public override string ToString()
        {
 	        return name;
        }
    }
}
