/*
 * Maps a requested file format to a new converter object, with one overload for each of the two
 * format enums. Both return Object, so callers must cast to the converter type they expect.
 */
using System;


namespace Fenvato.DocumentGenerator.DocumentConversion
{
    public class ConversionFactory
    {
        /// <summary>
        /// Each call builds a fresh instance. DOC, PDF, TXT and RTF map to their matching converter
        /// classes.
        /// </summary>
        public static Object GetInstance(EnumDocumentConverter.FileFormat ClassName)
        {
            switch (ClassName)
            {
                case EnumDocumentConverter.FileFormat.DOC:
                   return new ConvertToDOC();

                case EnumDocumentConverter.FileFormat.PDF:
                   return new ConvertToPDF();

                case EnumDocumentConverter.FileFormat.TXT:
                    return new ConvertToTXT();

                case EnumDocumentConverter.FileFormat.RTF:
                    return new ConvertToRTF();

                // Any other enum value yields a plain Object, which casts to none of the converter
                // types.
                default:
                  return new  Object();
            }
         

           

        }

        /// <summary>
        /// Same four mappings and the same fallback as above, keyed on FileFormatUnconverterFiles.
        /// </summary>
        public static Object GetInstance(EnumDocumentConverter.FileFormatUnconverterFiles ClassName)
        {
            switch (ClassName)
            {
                case EnumDocumentConverter.FileFormatUnconverterFiles.DOC:
                    return new ConvertToDOC();

                case EnumDocumentConverter.FileFormatUnconverterFiles.PDF:
                    return new ConvertToPDF();

                case EnumDocumentConverter.FileFormatUnconverterFiles.TXT:
                    return new ConvertToTXT();

                case EnumDocumentConverter.FileFormatUnconverterFiles.RTF:
                    return new ConvertToRTF();
                default:
                    return new Object();
            }


        }
        }
}
