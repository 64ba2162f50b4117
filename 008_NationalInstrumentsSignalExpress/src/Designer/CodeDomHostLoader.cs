using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.CSharp;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using NationalInstruments.SignalExpress.Plugins.Designer.Components;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Deserializer of the Panel form in either binary format or
    /// C# source code.
    /// </summary>
    public class CodeDomHostLoader : CodeDomDesignerLoader
    {
        private byte[] m_Data;
        private CSharpCodeProvider m_CsCodeProvider = new CSharpCodeProvider();
        private CodeCompileUnit m_CodeCompileUnit = null;
        private CodeGen m_CG = null;
        private TypeResolutionService m_TRS = null;

        /// <summary>
        /// Construct the class
        /// </summary>
        public CodeDomHostLoader()
        {
            m_TRS = new TypeResolutionService();
        }

        /// <summary>
        /// Construct the class with the specified serialized image
        /// </summary>
        public CodeDomHostLoader(byte[] state)
        {
            // Keeps the caller's array as it is, so a later flush replaces this field and leaves
            // the caller's array alone.
            m_Data = state;
            m_TRS = new TypeResolutionService();
        }

        /// <summary>
        /// GetCodeCompileUnit
        /// </summary>
        /// <returns>codecompileuint</returns>
        public CodeCompileUnit GetCodeCompileUnit()
        {
            // Flush runs Write and PerformFlush when the designer has changes, so the unit
            // returned reflects the current design.
            Flush();
            return m_CodeCompileUnit;
        }

        /// <summary>
        /// Return the code that represents the form
        /// </summary>
        public string GetCode()
        {
            Flush();
            CodeGeneratorOptions opts = new CodeGeneratorOptions();
            opts.BlankLinesBetweenMembers = true;
            // "C" bracing puts each brace on its own line, and the generated code is indented with
            // four spaces.
            opts.BracingStyle = "C";
            opts.ElseOnClosing = false;
            opts.IndentString = "    ";
            StringWriter writer = new StringWriter();
            CSharpCodeProvider cs = new CSharpCodeProvider();
            cs.GenerateCodeFromCompileUnit(m_CodeCompileUnit, writer, opts);
            string code = writer.ToString();
            writer.Close();
            return code;
        }

        /// <summary>
        /// Build
        /// </summary>
        /// <param name="basePath"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        public CompilerResults Build(string basePath, out string className)
        {
            Flush();
            string output = basePath + ".dll";
            CompilerParameters cp = new CompilerParameters();
            cp.GenerateInMemory = true;
            // Passing false as keepFile lets the .dll and .pdb be removed when the temporary files
            // are cleaned up.
            cp.TempFiles.AddFile(output, false);
            cp.TempFiles.AddFile(basePath + ".pdb", false);
            cp.IncludeDebugInformation = true;

            // make sure that all referenced assemblies in this render context make it to the output assembly
            AssemblyName[] ans = Assembly.GetExecutingAssembly().GetReferencedAssemblies();
            // Cleared before it is refilled, so repeated builds do not add the same assembly paths
            // to the unit again.
            m_CodeCompileUnit.ReferencedAssemblies.Clear();
            Assembly assembly;
            foreach (AssemblyName an in ans)
            {
                // Each reference of this assembly is loaded to get its file path. Loading throws
                // if an assembly cannot be found, and the build stops there.
                assembly = Assembly.Load(an);
                cp.ReferencedAssemblies.Add(assembly.Location);
                m_CodeCompileUnit.ReferencedAssemblies.Add(assembly.Location);
            }

            // add calling assemlby to referenced list too
            cp.ReferencedAssemblies.Add(Assembly.GetCallingAssembly().Location);
            m_CodeCompileUnit.ReferencedAssemblies.Add(Assembly.GetCallingAssembly().Location);

            cp.OutputAssembly = output;
            // The class name comes from the root site name; with the name "FrontPanel" set in
            // Parse it is NationalInstruments.SignalExpress.BuiltFrontPanels.FrontPanel.
            cp.MainClass = "NationalInstruments.SignalExpress.BuiltFrontPanels." + LoaderHost.RootComponent.Site.Name;

            className = cp.MainClass;

            CSharpCodeProvider pr = new CSharpCodeProvider();
            // The result is returned even when it holds errors, so callers must check res.Errors
            // before using the compiled assembly.
            CompilerResults res = pr.CompileAssemblyFromDom(cp, m_CodeCompileUnit);
            if (res.Errors.HasErrors)
            { string errors = "";
                foreach (CompilerError err in res.Errors) {
                    // Each error text gets its own line in the single message box shown below.
                    errors = errors + err.ErrorText + "\n";
                }
                System.Windows.Forms.MessageBox.Show(errors, "Errors during compile.");
            }
            return res;
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <returns></returns>
        public byte[] Save()
        {
            Flush();
            // Returns the field itself, not a copy, so changing the array changes the held image.
            return m_Data;
        }

        /// <summary>
        /// TypeResolutionService
        /// </summary>
        protected override ITypeResolutionService TypeResolutionService
        {
            get
            {
                return m_TRS;
            }
        }

        /// <summary>
        /// CodeDomProvider
        /// </summary>
        protected override CodeDomProvider CodeDomProvider
        {
            // The same C# provider serves every parse and serialization done by the base loader.
            get { return m_CsCodeProvider; }
        }


        /// <summary>
        /// Creates a new compile unit when no data is held, otherwise
        /// deserializes the stored binary copy.
        /// </summary>
        protected override CodeCompileUnit Parse()
        {
            CodeCompileUnit codeCompileUnit = null;
            // This temporary surface creates an mxwUserControl root with a host, which CodeGen
            // turns into the starting unit for a new panel. The surface is disposed once Parse is
            // done.
            DesignSurface designSurface = new DesignSurface();
            designSurface.BeginLoad(typeof(mxwUserControl));
            IDesignerHost host =
              (IDesignerHost)designSurface.GetService(typeof(IDesignerHost));
            // The root site name chosen here is what Build later uses for the compiled class name.
            host.RootComponent.Site.Name = "FrontPanel";

            // No data is equal to a new document
            if (m_Data == null)
            {
                m_CG = new CodeGen();
                // CodeGen is kept in m_CG only on this new-document branch.
                codeCompileUnit = m_CG.GetCodeCompileUnit(host);

                // make sure that all referenced assemblies in this render context make it to the output assembly
                AssemblyName[] ans = Assembly.GetExecutingAssembly().GetReferencedAssemblies();
                // Same reference gathering as in Build, so a newly created panel can be compiled
                // right away.
                for (int i = 0; i < ans.Length; i++)
                {
                    Assembly assembly = Assembly.Load(ans[i]);
                    codeCompileUnit.ReferencedAssemblies.Add(assembly.Location);
                }

                m_CodeCompileUnit = codeCompileUnit;
            }
            else  // existing document, return the serialized copy
            {
                MemoryStream stream = new MemoryStream(m_Data, false);
                BinaryFormatter formatter = new BinaryFormatter();
                m_CodeCompileUnit = (CodeCompileUnit)formatter.Deserialize(stream);
                stream.Close();
            }

            designSurface.Dispose();
            return m_CodeCompileUnit;
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="unit"></param>
        protected override void Write(CodeCompileUnit unit)
        {
            m_CodeCompileUnit = unit;
            // A constructor is added to every unit the designer writes, before PerformFlush
            // serializes it.
            CodeGen.AddConstructor(unit);
        }

        /// <summary>
        /// Called when loading ends; walks the reported errors.
        /// </summary>
        protected override void OnEndLoad(bool successful, ICollection errors)
        {
            // The base class finishes the load first.
            base.OnEndLoad(successful, errors);

            if (errors != null)
            {
                IEnumerator enumerator = errors.GetEnumerator();
                do
                {
                }
                while (enumerator.MoveNext());
            }
        }

        /// <summary>
        /// We subscribe to component changes.
        /// </summary>
        protected override void PerformLoad(IDesignerSerializationManager designerSerializationManager)
        {
            base.PerformLoad(designerSerializationManager);

            IComponentChangeService componentChangeService =
              LoaderHost.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (componentChangeService != null)
            {
                // The handlers are empty, so subscribing here has no effect beyond the
                // subscription itself.
                componentChangeService.ComponentChanged +=
                  new ComponentChangedEventHandler(OnComponentChanged);
                componentChangeService.ComponentAdded +=
                  new ComponentEventHandler(OnComponentAddedRemoved);
                componentChangeService.ComponentRemoved +=
                  new ComponentEventHandler(OnComponentAddedRemoved);
            }
        }

        /// <summary>
        /// Serializes the compile unit into the stored binary image.
        /// </summary>
        protected override void PerformFlush(IDesignerSerializationManager designerSerializationManager)
        {
            base.PerformFlush(designerSerializationManager);

            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            // Serializes the unit stored by Write. When the designer had nothing to write, the
            // earlier unit is serialized again.
            formatter.Serialize(stream, m_CodeCompileUnit);
            m_Data = stream.ToArray();
            stream.Close();
        }

        /// <summary>
        /// Dispose implementation
        /// </summary>
        public override void Dispose()
        {
            IComponentChangeService componentChangeService =
              LoaderHost.GetService(typeof(IComponentChangeService))
              // LoaderHost is the IDesignerHost
              as IComponentChangeService;

            if (componentChangeService != null)
            {
                // A new delegate with the same target and method equals the one added in
                // PerformLoad, so this removes that subscription.
                componentChangeService.ComponentChanged -=
                  new ComponentChangedEventHandler(OnComponentChanged);
                componentChangeService.ComponentAdded -=
                  new ComponentEventHandler(OnComponentAddedRemoved);
                componentChangeService.ComponentRemoved -=
                  new ComponentEventHandler(OnComponentAddedRemoved);
            }

            // Call base class
            base.Dispose();
        }


        /// <summary>
        /// This is called when something in our component's domain
        /// changes.
        /// </summary>
        private void OnComponentChanged(object sender, ComponentChangedEventArgs ce)
        {
        }

        /// <summary>
        /// Called when a participating component is added or removed.
        /// </summary>
        private void OnComponentAddedRemoved(object sender, ComponentEventArgs ce)
        {
        }
    }
}
