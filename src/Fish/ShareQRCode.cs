/*
 * Turns a string into a 256×256 QR code texture with ZXing and shows it in a RawImage sized
 * 120×120. Each call frees the previous texture before creating a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using Color = UnityEngine.Color;
using Color32 = UnityEngine.Color32;

namespace Fish
{
    public class ShareQRCode : MonoBehaviour
    {
        public string QrCodeStr;
        public RawImage image;
        private Texture2D encoded;

        /// <summary>
        /// Returns width×height pixels for the text; the texture's own size is passed in, so
        /// SetPixels32 fills it exactly.
        /// </summary>
        static Color32[] Encode(string textForEncoding, int width, int height)
        {
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions()
                {
                    Width = width,
                    Height = height
                }
            };
            return writer.Write(textForEncoding);
        }

        // 设置图片为二维码
        public void OnCreateQRCode(string str)
        {
            if (image == null)
            {
                // Throws when no RawImage is assigned, putting the input text into the message.
                throw new System.Exception(str + " RawImage is Null");
            }

            // A code made before is replaced, so its texture is freed.
            Destroy(encoded);
            encoded = new Texture2D(256, 256);
            QrCodeStr = str;

            var pixels = Encode(QrCodeStr, encoded.width, encoded.height);
            encoded.SetPixels32(pixels);
            encoded.Apply();
            
            image.texture = encoded;
            // The display size is set separately from the 256-pixel texture, so the code is shown
            // scaled down.
            image.rectTransform.sizeDelta = new Vector2(120, 120);
        }
    }
}
