using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Blends an element toward its grey: DesaturationFactor 0 leaves its colours, 1 makes it
    /// fully grey.
    /// </summary>
    public class GrayscaleEffect : ShaderEffect
    {
        public static readonly DependencyProperty InputProperty =
            RegisterPixelShaderSamplerProperty(nameof(Input), typeof(GrayscaleEffect), 0);

        public static readonly DependencyProperty DesaturationFactorProperty = DependencyProperty.Register(
            nameof(DesaturationFactor), typeof(double), typeof(GrayscaleEffect),
            new UIPropertyMetadata(0.0, PixelShaderConstantCallback(0)));

        /// <summary>
        /// The pixel shader, as ps_2_0 byte code:
        ///   def c1, 0.299, 0.587, 0.114, 0   (luminance weights)
        ///   dcl t0.xy; dcl_2d s0
        ///   texld r0, t0, s0                 (the element's colour)
        ///   dp3 r1, r0, c1                   (its grey)
        ///   lrp r2, c0.x, r1, r0             (c0.x is DesaturationFactor)
        ///   mov r2.w, r0.w; mov oC0, r2
        /// </summary>
        private static readonly uint[] ShaderTokens =
        {
            0xFFFF0200,
            0x05000051, 0xA00F0001, Bits(0.299f), Bits(0.587f), Bits(0.114f), Bits(0f),
            0x0200001F, 0x80000000, 0xB0030000,
            0x0200001F, 0x90000000, 0xA00F0800,
            0x03000042, 0x800F0000, 0xB0E40000, 0xA0E40800,
            0x03000008, 0x800F0001, 0x80E40000, 0xA0E40001,
            0x04000012, 0x800F0002, 0xA0000000, 0x80E40001, 0x80E40000,
            0x02000001, 0x80080002, 0x80E40000,
            0x02000001, 0x800F0800, 0x80E40002,
            0x0000FFFF
        };

        private static readonly PixelShader Shader = CreateShader();

        public GrayscaleEffect()
        {
            PixelShader = Shader;
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(DesaturationFactorProperty);
        }

        public Brush Input
        {
            get => (Brush)GetValue(InputProperty);
            set => SetValue(InputProperty, value);
        }

        public double DesaturationFactor
        {
            get => (double)GetValue(DesaturationFactorProperty);
            set => SetValue(DesaturationFactorProperty, value);
        }

        private static uint Bits(float value) => BitConverter.SingleToUInt32Bits(value);

        private static PixelShader CreateShader()
        {
            var shader = new PixelShader();
            shader.SetStreamSource(new MemoryStream(ShaderTokens.SelectMany(BitConverter.GetBytes).ToArray()));
            shader.Freeze();
            return shader;
        }
    }
}
