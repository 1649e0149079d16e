using System;
using System.Collections.Generic;
using System.IO;

namespace TelreLix.Service.ImportExport.Importer.Famix.Specification3
{

	/*
	TEXT_STREAM 	::= 	ELEMENT_LIST
	ELEMENT_LIST 	::= 	ELEMENT | ELEMENT ELEMENT_LIST
	ELEMENT 	::= 	‘(‘ ELEMENT_NAME ( SERIAL | ATTRIBUTE_LIST ) ‘)’
	ATTRIBUTE_LIST 	::= 	ATTRIBUTE | ATTRIBUTE ATTRIBUTE_LIST
	ATTRIBUTE 	::= 	‘(‘ ATTRIBUTE_NAME VALUE ‘)’
	VALUE 	::= 	SERIAL | ELEMENT | REFERENCE | PRIMITIVE_DATA_TYPE
	SERIAL 	::= 	‘:’ INTEGER_VALUE
	REFERENCE 	::= 	‘(‘ ‘idref:’ SERIAL ‘)’
	INT 	::= 	[0..9]
	INTEGER_VALUE 	::= 	[0..9][0..9]*
	ELEMENT_NAME 	::= 	[a-zA-Z][a-zA-Z:.]*
	ATTRIBUTE_NAME 	::= 	[a-zA-Z][a-zA-Z.]*
	PRIMITIVE_DATA_TYPE 	::= 	‘’’ STRING ‘’’
	STRING 	::= 	[a-zA-Z0-9* .:;-_/"‘’\n]*)
	*/


	public enum ParserStates
	{
		NoState /* at EOF End */,
		Root,
		/// <summary>
		/// ELEMENT_LIST lets the stream hold any number of top-level elements.
		/// </summary>
		ElementNodeLoop,
		ElementNode /* ‘(‘ ElementName */,
		ElementName,
		/// <summary>
		/// Per the grammar, ':' here leads to a SERIAL id and '(' to the attribute list.
		/// </summary>
		SerialOrAttributeNode,/* ‘:’ */
		SerialId,
		SerialInteger,
		AttributeNodeLoop,
		AttributeNode /* ‘(‘ Attribute_Name ‘)’ */,
		ValueNodeLoop,
		/// <summary>
		/// Inside a value, '(' opens either an 'idref:' reference or a nested ELEMENT.
		/// </summary>
		RefOrElement /* ‘(‘’ */,
		Ref,
		RefEnd /* ht ‘)’ (Ende der Value bzw. auch AttributeNode) */,
		/// <summary>
		/// STRING may include line breaks, so one string primitive can span several lines.
		/// </summary>
		StringPrimitive /*  ‘’’  String */,
		StringPrimitiveEnd, /* ‘’’ (Ende der Value bzw. auch AttributeNode)*/
		End
	};

	/// <summary>
	/// Interface for MSE lexer/tokenizer object. Default Lexer is MseLexer.CreateLexer().
	/// </summary>
	public interface IMseLexer : System.Collections.IEnumerable
	{
		/// <summary>
		/// Gets or sets the line number. Useful, if somebody wants the line number of a token.
		/// </summary>
		/// <value>The line number.</value>
		int LineNumber { get; set; }

		/// <summary>
		/// Gets or sets the text reader. Is used as source for lexer/tokenizer.
		/// </summary>
		/// <value>The text reader.</value>
		TextReader TextReader { get; set; }

	}
}
