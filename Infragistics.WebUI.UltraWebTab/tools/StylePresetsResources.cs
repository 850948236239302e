// Writes src/StylePresets.resources: the resources the StylePresets dialog's constructor reads
// ("imageList1.ImageStream", an ImageListStreamer holding one blank placeholder picture per preset).
//
// Mono cannot serialize an ImageListStreamer, so this writes the stream its deserialization reads:
// the serialized "Data" member is "MSFt" followed by run-length pairs (count, byte) that decode to an
// image list header (magic "IL", version, count, max, grow, cx, cy, background colour, flags,
// 4 overlays) and one BMP file holding the pictures in rows of <grow> (no mask bitmap follows).
//
// Run from the part's folder:
//   mcs -out:/tmp/StylePresetsResources.exe tools/StylePresetsResources.cs && mono /tmp/StylePresetsResources.exe src/StylePresets.resources
namespace Infragistics.WebUI.UltraWebTab.Tools
{
	using System;
	using System.IO;
	using System.Resources;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;

	/// <summary>
	/// Stands for an ImageListStreamer while it is serialized: it writes the streamer's type and its
	/// "Data" member.
	/// </summary>
	[Serializable]
	internal sealed class ImageStream : ISerializable
	{
		internal const string StreamerAssembly = "System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
		internal const string StreamerType = "System.Windows.Forms.ImageListStreamer";

		private byte[] data;

		internal ImageStream( byte[] data )
		{
			this.data = data;
		}

		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.FullTypeName = StreamerType;
			info.AssemblyName = StreamerAssembly;
			info.AddValue( "Data", data );
		}
	}

	internal sealed class StylePresetsResources
	{
		// The dialog's image list: 9 pictures (one per preset after "No Change") of 185 x 85.
		const int Count = 9;
		const int Width = 185;
		const int Height = 85;
		const int Grow = 4;

		static int Main( string[] args )
		{
			if( args.Length != 1 )
			{
				Console.Error.WriteLine( "usage: StylePresetsResources <output .resources file>" );
				return 1;
			}

			byte[] serialized;
			using( MemoryStream stream = new MemoryStream() )
			{
				new BinaryFormatter().Serialize( stream, new ImageStream( Encode( ImageList() ) ) );
				serialized = stream.ToArray();
			}

			using( ResourceWriter writer = new ResourceWriter( args[0] ) )
			{
				writer.AddResourceData( "imageList1.ImageStream", ImageStream.StreamerType + ", " + ImageStream.StreamerAssembly, serialized );
				writer.Generate();
			}
			return 0;
		}

		/// <summary>
		/// The image list header followed by one 24-bit BMP holding all pictures, blank (white).
		/// </summary>
		static byte[] ImageList()
		{
			int rows = ( Count + Grow - 1 ) / Grow;
			int bmpWidth = Width * Grow;
			int bmpHeight = Height * rows;
			int stride = ( bmpWidth * 3 + 3 ) & ~3;
			int bits = 14 + 40;

			MemoryStream stream = new MemoryStream();
			BinaryWriter w = new BinaryWriter( stream );

			// image list header
			w.Write( (byte)'I' );
			w.Write( (byte)'L' );
			w.Write( (ushort)0x101 );		// version
			w.Write( (ushort)Count );
			w.Write( (ushort)Count );		// max
			w.Write( (ushort)Grow );
			w.Write( (ushort)Width );
			w.Write( (ushort)Height );
			w.Write( unchecked( (uint)-1 ) );	// no background colour
			w.Write( (ushort)0x18 );		// 24-bit colour, no mask
			for( int i = 0; i < 4; i++ )
				w.Write( (short)-1 );		// overlays

			// BMP file header; the size is the whole file and the image size is 0 (plain RGB),
			// as the reader takes their sum as the file's length.
			w.Write( (byte)'B' );
			w.Write( (byte)'M' );
			w.Write( bits + stride * bmpHeight );
			w.Write( 0 );
			w.Write( bits );

			// BITMAPINFOHEADER
			w.Write( 40 );
			w.Write( bmpWidth );
			w.Write( bmpHeight );
			w.Write( (short)1 );
			w.Write( (short)24 );
			w.Write( 0 );		// BI_RGB
			w.Write( 0 );		// image size
			w.Write( 2835 );
			w.Write( 2835 );
			w.Write( 0 );
			w.Write( 0 );

			byte[] row = new byte[stride];
			for( int i = 0; i < bmpWidth * 3; i++ )
				row[i] = 0xFF;
			for( int y = 0; y < bmpHeight; y++ )
				w.Write( row );

			w.Flush();
			return stream.ToArray();
		}

		/// <summary>
		/// "MSFt" followed by (count, byte) pairs.
		/// </summary>
		static byte[] Encode( byte[] raw )
		{
			MemoryStream stream = new MemoryStream();
			stream.Write( new byte[] { (byte)'M', (byte)'S', (byte)'F', (byte)'t' }, 0, 4 );
			int i = 0;
			while( i < raw.Length )
			{
				byte b = raw[i];
				int n = 1;
				while( n < 255 && i + n < raw.Length && raw[i + n] == b )
					n++;
				stream.WriteByte( (byte)n );
				stream.WriteByte( b );
				i += n;
			}
			return stream.ToArray();
		}
	}
}
