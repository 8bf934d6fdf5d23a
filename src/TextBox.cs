/*
 * Wraps TextMesh text to the rectangle's width by measuring glyphs: each character is written
 * alone into the mesh, and the renderer's bounds give its width. Spaces use a separately measured
 * width. The text is split on line breaks, each line is wrapped by character or by word, and the
 * joined result is stored back in the mesh.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class TextBox : BR_RectArea 
{
	private TextMesh mTextMesh;
	private float mSpaceWidth;

	public void draw( string iText )
	{
		draw( iText, true );
	}

	public void draw( string iText, LINE_CHANGE_TYPE iType )
	{
		draw( iText, iType, true );
	}
	
	public void draw( string iText , bool iIsResetSpaceSize )
	{
		// The default mode is per-character wrapping with a fresh space measurement.
		draw( iText , LINE_CHANGE_TYPE.ONE_CHAR , iIsResetSpaceSize );
	}
	
	public void draw( string iText , LINE_CHANGE_TYPE iType , bool iIsResetSpaceSize )
	{
		// 改行しない
		if( iType == LINE_CHANGE_TYPE.NONE_CHANGE_LINE )
		{
			mTextMesh.text = iText;
			return ;
		}
		
		// スペースの幅が再計算が必要？
		if( iIsResetSpaceSize )
		{
			resetSpaceSize();
		}
		
		// width にフィットさせる
		fitToWidth( iText, iType );
	}
	
	private void fitToWidth( string iText, LINE_CHANGE_TYPE iType )
	{
		if( !mTextMesh )
		{
			mTextMesh = GetComponent<TextMesh>();
		}
		
		// 改行しない
		if( iType == LINE_CHANGE_TYPE.NONE_CHANGE_LINE )
		{
			mTextMesh.text = iText;
			return ;
		}
		
		mTextMesh.text = string.Empty;
		
		string[] str_array = iText.Split( '\n' );
		
		if( iType == LINE_CHANGE_TYPE.ONE_CHAR )
		{
			foreach( string str in str_array )
			{
				mTextMesh.text += wrapLine_OneChar( str );
				// A line break is appended after every line, including the last one.
				mTextMesh.text += "\n";
			}
		}
		else if( iType == LINE_CHANGE_TYPE.WORD )
		{
			foreach( string str in str_array )
			{
				mTextMesh.text += wrapLine_Word( str );
				mTextMesh.text += "\n";
			}
		}
	}
	
	private string wrapLine_Word( string iText )
	{
		char[] text = iText.ToCharArray();
		
		float total_width = 0;
		string wrap_text = string.Empty;
		
		float width = getArea_Width();
		
		float one_word_total_width = 0f;
		string one_word_string = string.Empty;
		
		for( int i = 0; i < text.Length; ++i )
		{
			char c = text[i];
			
			mTextMesh.text = string.Empty + c;
			// Measuring overwrites the mesh text; the wrapped string is written back only by
			// fitToWidth.
			float c_w = GetComponent< Renderer >().bounds.size.x;
			
			if( c == ' ' || i == text.Length - 1)
			{
				if( c != ' ' )
				{
					one_word_string += c.ToString();
					one_word_total_width += c_w;
				}
				else
				{
					c_w = mSpaceWidth;
				}
				
				// A word that fits is appended. A word that overflows has its leading space turned
				// into a line break, and its width starts the new line's running width.
				if( total_width + one_word_total_width < width )
				{
					total_width += one_word_total_width;
					wrap_text += one_word_string;
				}
				else
				{
					total_width = one_word_total_width;
					wrap_text += one_word_string.Replace( " ", "\n" );
				}
				
				one_word_string = string.Empty;
				one_word_total_width = 0f;
			}
			
			// Each space becomes the first character of the next word, so word widths include
			// their leading space.
			one_word_string += c.ToString();
			one_word_total_width += c_w;
		}
		return wrap_text;
	}
	
	private void resetSpaceSize()
	{
		if( !mTextMesh )
		{
			mTextMesh = GetComponent<TextMesh>();
		}
		
		string text = mTextMesh.text;
		
		mTextMesh.text = "a";
		float xA = mTextMesh.GetComponent< Renderer >().bounds.max.x;
		float chara_width = mTextMesh.GetComponent<Renderer>().bounds.size.x;
		
		mTextMesh.text = "a a";
		float xA_space_a = mTextMesh.GetComponent< Renderer >().bounds.max.x;
		
		// The space width is the gap left in "a a" after removing one "a". For example, if "a"
		// ends at 0.5 and is 0.5 wide, and "a a" ends at 1.3, the space is 0.3.
		float space_width = xA_space_a - xA - chara_width;
		
		// The original text is restored, so measuring leaves the mesh as it was.
		mTextMesh.text = text;
		
		mSpaceWidth = space_width;
	}
	
	private string wrapLine_OneChar( string iText )
	{
		char[] text = iText.ToCharArray();
		
		float total_width = 0;
		string wrap_text = string.Empty;
		
		float width = getArea_Width();
		
		for( int i = 0; i < text.Length; ++i )
		{
			// 1文字
			char c = text[i];
			
			mTextMesh.text = string.Empty + c;
			float c_w = c == ' ' ? mSpaceWidth :
				GetComponent< Renderer >().bounds.size.x;
			
			// Reaching the width counts as overflow. With width 1.0 and glyphs 0.4 wide, abc gives
			// ab, a break, then c with a running width of 0.4.
			if( total_width + c_w < width )
			{
				// 横幅内に収まるので1文字足す
				total_width += c_w;
				wrap_text += c;
			}
			else
			{
				// 横幅に収まらないので折り返す
				total_width = c_w;
				wrap_text = wrap_text + "\n" + c;
			}
		}
		return wrap_text;
	}

	private void Awake()
	{
		mTextMesh = GetComponent<TextMesh>();
	}
}
