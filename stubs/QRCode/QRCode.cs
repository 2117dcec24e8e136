// Stand-in for the QR code library that 012 QRCodeWindow uses (namespace QRCode): an adapter that hands
// the work to the QRCoder package. It holds just what QRCodeWindow calls: a code made from a text at an
// error-correction level, and its image at a given number of pixels per module, without a quiet zone.
using System.Drawing;
using QRCoder;

namespace QRCode
{
    public enum ErrorCorrection
    {
        Level_L,
        Level_M,
        Level_Q,
        Level_H,
    }

    public class QRCode
    {
        private readonly QRCodeData data;

        public QRCode(string text, ErrorCorrection level)
        {
            using (var generator = new QRCodeGenerator())
            {
                data = generator.CreateQrCode(text ?? "", toEccLevel(level));
            }
        }

        public Bitmap ToBitmap(int scale)
        {
            using (var code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(scale, Color.Black, Color.White, false);
            }
        }

        private static QRCodeGenerator.ECCLevel toEccLevel(ErrorCorrection level)
        {
            switch (level)
            {
                case ErrorCorrection.Level_L: return QRCodeGenerator.ECCLevel.L;
                case ErrorCorrection.Level_M: return QRCodeGenerator.ECCLevel.M;
                case ErrorCorrection.Level_H: return QRCodeGenerator.ECCLevel.H;
                default: return QRCodeGenerator.ECCLevel.Q;
            }
        }
    }
}
