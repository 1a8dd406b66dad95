// Most files name the enums as EnumDocumentConverter.X, ConvertToDOC as Enumerators.EnumDocumentConverter.X.
global using EnumDocumentConverter = Enumerators.EnumDocumentConverter;
