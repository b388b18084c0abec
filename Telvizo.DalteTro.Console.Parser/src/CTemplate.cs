using System;

namespace Telvizo.DalteTro.Console.Parser
{
    /// <summary>
    /// One template rule of a key (a templates row): what it parses from Property is stored in the
    /// parsed record under OutputProperty; an Optional rule may fail without ending the parse.
    /// </summary>
    class CTemplate : COperationBaseClass
    {
        private string szOutputProperty = "";

        /// <summary>lower case, as the record filter looks properties up in lower case</summary>
        public string OutputProperty
        {
            get { return szOutputProperty; }
            set { szOutputProperty = value.ToLower(); }
        }

        public bool Optional;
    }
}
