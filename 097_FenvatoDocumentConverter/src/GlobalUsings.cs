// The forms name the generator's enums as EnumDocumentConverter.X.
global using EnumDocumentConverter = Enumerators.EnumDocumentConverter;
