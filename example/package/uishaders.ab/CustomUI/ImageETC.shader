Shader "CustomUI/ImageETC" {}
