using System.Runtime.CompilerServices;

// The test program sets the internal Debug (demo data) of ErrorViewDlg and OptionsDlg.
[assembly: InternalsVisibleTo("StandaloneTests")]
