// Stand-in for Microsoft.WindowsCE.Forms, the handheld's own input-panel API, which no package
// registry serves. The input methods installed are read from InputMethods.txt beside this
// assembly (a CLSID and a name a line), and each change of the shown panel or the chosen method
// is written to the console, where a run shows what the panel would do.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Microsoft.WindowsCE.Forms
{
    public class InputMethod
    {
        internal InputMethod(Guid clsid, string name)
        {
            Clsid = clsid;
            Name = name;
        }

        public Guid Clsid { get; private set; }

        public string Name { get; private set; }
    }

    public class InputPanel : Component
    {
        private bool enabled;
        private InputMethod currentInputMethod;

        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Whether the panel is shown.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                Console.WriteLine(value ? "InputPanel: shown" : "InputPanel: hidden");
            }
        }

        public InputMethod CurrentInputMethod
        {
            get { return currentInputMethod; }
            set
            {
                currentInputMethod = value;
                Console.WriteLine("InputPanel: input method " + value.Name);
            }
        }

        public IList<InputMethod> InputMethods
        {
            get
            {
                List<InputMethod> methods = new List<InputMethod>();
                string file = Path.Combine(Path.GetDirectoryName(typeof(InputPanel).Assembly.Location), "InputMethods.txt");
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Trim().Split(new char[] { ' ' }, 2);
                    if (parts.Length == 2)
                        methods.Add(new InputMethod(new Guid(parts[0]), parts[1].Trim()));
                }
                return methods;
            }
        }
    }
}
