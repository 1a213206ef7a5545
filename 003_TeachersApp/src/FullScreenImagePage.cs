/*
 * Shows one image filling the page and lets the user pinch to zoom it between 1x and 5x, drag it
 * while zoomed, and tap to toggle ShowEverything. The constructor wraps the image in a ContentView
 * that carries tap, pinch and pan recognizers. OnSizeAllocated records the unscaled image size and
 * the page size whenever the page size changes. The pinch and pan handlers share xOffset, yOffset
 * and currentScale. When a gesture completes, each handler reads the current translation, clamps
 * or centers it against the scaled image and page size, and animates the image there. Pan is
 * attached only while ShowEverything is false, and pinching sets that flag from whether the scale
 * is above 1.
 */
using FFImageLoading.Forms;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace TeachersApp
{
    public class FullScreenImagePage : ContentPage
    {
        /// <summary>
        /// Resting translation of the image between gestures. Drags and pinches start from these
        /// values, and the Completed branches overwrite them after clamping.
        /// </summary>
        double xOffset = 0;
        double yOffset = 0;
        /// <summary>
        /// Image size at scale 1, used as the base for every bounds check at any zoom.
        /// </summary>
        double originalWidth = 0;
        double originalHeight = 0;
        /// <summary>
        /// Last page size seen; OnSizeAllocated compares against these so it recomputes only when
        /// the size actually changes, for example on rotation.
        /// </summary>
        double ScreenWidth = 0;
        double ScreenHeight = 0;
        /// <summary>
        /// currentScale is the zoom being applied, kept in [1, 5] by OnPinchUpdated; startScale is
        /// the content scale captured when the current pinch began.
        /// </summary>
        double currentScale = 1;
        double startScale = 1;
        /// <summary>
        /// Kept as a field so ShowEverything can remove and re-add this same recognizer instance.
        /// </summary>
        private PanGestureRecognizer panGesture;



        protected override void OnAppearing()
        {
            // Setting true removes the pan recognizer, so each time the page appears dragging
            // stays off until a pinch zooms in or a tap toggles the flag.
            ShowEverything = true;
            base.OnAppearing();
        }


        protected override bool OnBackButtonPressed()
        {
        

            return base.OnBackButtonPressed();
        }



        bool showEverything;
        Image image;
        ContentView imageContainer;
        AbsoluteLayout absoluteLayout;

        /// <summary>
        /// False attaches the pan recognizer, and the Contains check keeps it from being added
        /// twice; true removes it. It depends on imageContainer, which the constructor creates, so
        /// it must not be set before construction finishes.
        /// </summary>
        public bool ShowEverything
        {
            get => showEverything;
            set
            {
                showEverything = value;
                if(!showEverything)
                {
                    if (!imageContainer.GestureRecognizers.Contains(panGesture))
                        imageContainer.GestureRecognizers.Add(panGesture);
                }
                else
                {
                    imageContainer.GestureRecognizers.Remove(panGesture);
                }
            }
        }

        /// <summary>
        /// Builds an AspectFill image inside a ContentView and stretches that container over the
        /// whole AbsoluteLayout. Gestures attach to the container, which is why the handlers cast
        /// sender to ContentView and move its Content.
        /// </summary>
        public FullScreenImagePage(string ImageName,string DescriptionText, int index,int count)
            : base()
        {
            // xaml draws a navigation bar. Turn it off.
            NavigationPage.SetHasNavigationBar(this, false);

            // Prepare the image container
            image = new Image
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFill,
                Source= ImageName
            };
            imageContainer = new ContentView
            {
                Content = image,
            };

            // Tapped
            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += OnTapped;
            imageContainer.GestureRecognizers.Add(tapGesture);

            // Pinch zoom
            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            imageContainer.GestureRecognizers.Add(pinchGesture);

            // Panning
            panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdated;
            // Pan starts attached here, but OnAppearing removes it before the page is shown.
            imageContainer.GestureRecognizers.Add(panGesture);

            absoluteLayout = new AbsoluteLayout();

            // Proportional bounds (0, 0, 1, 1) with flags All make the container cover the full
            // layout at any page size.
            AbsoluteLayout.SetLayoutFlags(imageContainer, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(imageContainer, new Rectangle(0, 0, 1, 1));
            absoluteLayout.Children.Add(imageContainer);
            Content = absoluteLayout;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Trigger static size stuff
            // ... and re-trigger when orientation changes
            if (ScreenWidth != width || ScreenHeight != height)
            {
                // The layout is forced first so the image sizes read below reflect the new page
                // size. Dividing by Scale gives the unscaled size: a Width of 600 at Scale 2 gives
                // originalWidth 300.
                this.absoluteLayout.ForceLayout();
                originalWidth = imageContainer.Content.Width / imageContainer.Content.Scale;
                originalHeight = imageContainer.Content.Height / imageContainer.Content.Scale;
                ScreenWidth = width;
                ScreenHeight = height;
                // The current translation and scale are re-read so later gestures continue from
                // what is on screen.
                xOffset = imageContainer.Content.TranslationX;
                yOffset = imageContainer.Content.TranslationY;
                currentScale = imageContainer.Content.Scale;
            }
        }

        void OnTapped(object sender, EventArgs e)
        {
            ShowEverything = !ShowEverything;
        }

        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            ContentView view = (ContentView)sender;

            // At scale 1 there is nothing to drag, so every pan event is ignored.
            if (currentScale == 1)
            {
                return;     // Not dragging if no zoom is applied
            }

            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    {
                        // Translate and ensure we don't pan beyond the wrapped user interface element bounds.
                        double tempX = xOffset + e.TotalX;
                        double tempY = yOffset + e.TotalY;
                        view.Content.TranslateTo(tempX, tempY, 0, Easing.Linear);
                        break;
                    }
                case GestureStatus.Completed:
                    {
                        // Store the translation delta's of the wrapped user interface element.
                        xOffset = view.Content.TranslationX;
                        yOffset = view.Content.TranslationY;

                        // Ensure the relocation is within scaled bounds
                        if (originalWidth * currentScale < ScreenWidth)
                        {        // Image smaller than screen when scaled
                            // In landscape, a scaled image narrower than the page is centered
                            // instead. A page 800 wide and an image 600 wide give 100, less the
                            // content's layout X.
                            if (ScreenWidth > ScreenHeight)
                            {
                                // Landscape: center
                                xOffset = (ScreenWidth - originalWidth * currentScale) / 2 - view.Content.X;
                            }
                            else
                            {
                                xOffset = Math.Max(Math.Min(0, xOffset), -Math.Abs(originalWidth * currentScale - ScreenWidth));
                            }
                        }
                        else
                        {           // Image larger than screen
                            xOffset = Math.Max(Math.Min(0, xOffset), -Math.Abs(originalWidth * currentScale - ScreenWidth));
                        }
                        // Set y offset
                        if (originalHeight * currentScale < ScreenHeight)
                        {        // Image smaller than screen when scaled
                            if (ScreenHeight > ScreenWidth)
                            {
                                // Portrait: center
                                yOffset = (ScreenHeight - originalHeight * currentScale) / 2 - view.Content.Y;
                            }
                            else
                            {
                                yOffset = Math.Max(Math.Min((originalHeight - ScreenHeight) / 2, yOffset), -Math.Abs(originalHeight * currentScale - ScreenHeight - (originalHeight - ScreenHeight) / 2));
                            }
                        }
                        else
                        {           // Image larger than screen
                            yOffset = Math.Max(Math.Min((originalHeight - ScreenHeight) / 2, yOffset), -Math.Abs(originalHeight * currentScale - ScreenHeight - (originalHeight - ScreenHeight) / 2));
                        }
                        // Eases the image into the clamped position over 500 ms with a bounce.
                        view.Content.TranslateTo(xOffset, yOffset, 500, Easing.BounceOut);
                        break;
                    }
            }
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            ContentView view = (ContentView)sender;

            // Anchors are zeroed so scaling grows from the top-left corner, and translation alone
            // keeps the pinch point in place.
            if (e.Status == GestureStatus.Started)
            {
                // Store the current scale factor applied to the wrapped user interface element, 
                // and zero the components for the center point of the translate transform.
                startScale = view.Content.Scale;
                view.Content.AnchorX = 0;
                view.Content.AnchorY = 0;
            }
            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied.
                currentScale += (e.Scale - 1) * startScale;
                currentScale = Math.Max(1, currentScale);
                currentScale = Math.Min(currentScale, 5);

                // Zoomed in turns ShowEverything off, which attaches the pan recognizer; back at 1
                // it is detached.
                if (currentScale == 1)
                {
                    ShowEverything = true;
                }
                else
                {
                    ShowEverything = false;
                }

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the X pixel coordinate.
                double renderedX = (view.Content.X + xOffset) / ScreenWidth;
                double deltaX = ScreenWidth / (view.Content.Width * startScale);
                double originX = (e.ScaleOrigin.X - renderedX) * deltaX;

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the Y pixel coordinate.
                double renderedY = (view.Content.Y + yOffset) / ScreenHeight;
                double deltaY = ScreenHeight / (view.Content.Height * startScale);
                double originY = (e.ScaleOrigin.Y - renderedY) * deltaY;

                // Calculate the transformed element pixel coordinates.
                double targetX = xOffset - (originX * view.Content.Width) * (currentScale - startScale);
                double targetY = yOffset - (originY * view.Content.Height) * (currentScale - startScale);

                // Apply translation based on the change in origin.
                double tempX = targetX.Clamp(-view.Content.Width * (currentScale - 1), 0);
                double tempY = targetY.Clamp(-view.Content.Height * (currentScale - 1), 0);
                view.Content.TranslateTo(tempX, tempY, 0, Easing.Linear);

                // Apply scale factor
                view.Content.Scale = currentScale;
            }
            // On release, the same horizontal and vertical clamping used after a pan is applied,
            // so a pinch cannot leave the image out of bounds.
            if (e.Status == GestureStatus.Completed)
            {
                // Store the translation applied during the pan
                xOffset = view.Content.TranslationX;
                yOffset = view.Content.TranslationY;

                // Ensure the relocation is within scaled bounds
                if (originalWidth * currentScale < ScreenWidth)
                {        // Image smaller than screen when scaled
                    if (ScreenWidth > ScreenHeight)
                    {
                        // Landscape: center
                        xOffset = (ScreenWidth - originalWidth * currentScale) / 2 - view.Content.X;
                    }
                    else
                    {
                        xOffset = Math.Max(Math.Min(0, xOffset), -Math.Abs(originalWidth * currentScale - ScreenWidth));
                    }
                }
                else
                {           // Image larger than screen
                    xOffset = Math.Max(Math.Min(0, xOffset), -Math.Abs(originalWidth * currentScale - ScreenWidth));
                }
                // Set y offset
                if (originalHeight * currentScale < ScreenHeight)
                {        // Image smaller than screen when scaled
                    if (ScreenHeight > ScreenWidth)
                    {
                        // Portrait: center
                        yOffset = (ScreenHeight - originalHeight * currentScale) / 2 - view.Content.Y;
                    }
                    else
                    {
                        yOffset = Math.Max(Math.Min((originalHeight - ScreenHeight) / 2, yOffset), -Math.Abs(originalHeight * currentScale - ScreenHeight - (originalHeight - ScreenHeight) / 2));
                    }
                }
                else
                {           // Image larger than screen
                    yOffset = Math.Max(Math.Min((originalHeight - ScreenHeight) / 2, yOffset), -Math.Abs(originalHeight * currentScale - ScreenHeight - (originalHeight - ScreenHeight) / 2));
                }
                // Eases the image into the clamped position over 500 ms with a bounce.
                view.Content.TranslateTo(xOffset, yOffset, 500, Easing.BounceOut);
            }
        }


    }
}
