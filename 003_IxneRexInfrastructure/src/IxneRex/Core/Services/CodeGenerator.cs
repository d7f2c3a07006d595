namespace IxneRex.Core.Services
{
    /// <summary>
    /// Prefix followed by the number padded with zeros to the given length.
    /// </summary>
    public class CodeGenerator : ICodeGenerator
    {
        public string Generate(string prefix, int number, int length = 6) =>
            prefix + number.ToString().PadLeft(length, '0');
    }
}
