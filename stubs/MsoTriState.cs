// Stand-in for Office's shared interop type that src/ uses.
namespace Microsoft.Office.Core;

public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateMixed = -2 }
